/*
 * Fixed-capacity list addressed by index that reports each indexer write through OnChanged with
 * the old and new value. Capacity comes from the constructor; the parameterless constructor leaves
 * it at 0, which puts every index out of range. The first in-range read or write pads the backing
 * list with default values up to capacity. The IList methods work on the backing list directly,
 * without range checks or OnChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class SyncIndexer<T> : ISyncIndexer, ISqlIndexer, IList<T>
    {
        public string Name { get; set; }
        public Action<ISyncIndexer, int, object, object> OnChanged { get; set; }
        
        /// <summary>
        /// Count is the capacity, not the number of stored items: new SyncIndexer&lt;int&gt;(5)
        /// reports 5 while empty.
        /// </summary>
        public int Count => _maxCount;
        public bool IsReadOnly => ((ICollection<T>) _items).IsReadOnly;
        
        public T this[int index]
        {
            get
            {
                // Out-of-range reads return default(T) rather than throwing; with capacity 5,
                // index 5 of an int indexer yields 0.
                if (index >= 0 && index < _maxCount)
                {
                    Grow();
                    return _items[index];
                }

                return default(T);
            }
            set
            {
                // Out-of-range writes are dropped and raise no OnChanged.
                if (index >= 0 && index < _maxCount)
                {
                    Grow();
                    var oldValue = _items[index];
                    _items[index] = value;
                    OnChanged?.Invoke(this, index, oldValue, value);
                }
            }
        }

        private int _maxCount;
        private readonly List<T> _items;

        public SyncIndexer()
        {
            _items = new List<T>();
        }
        
        public SyncIndexer(int maxCount)
        {
            _maxCount = maxCount;
            _items = new List<T>();
        }
        
        public object GetValue(int index)
        {
            return this[index];
        }
        
        public Type GetValueType()
        {
            return typeof(T);
        }
        
        public void SetValue(int index, object value)
        {
            // Throws InvalidCastException when value is not a T; a null value throws
            // NullReferenceException when T is a non-nullable value type.
            this[index] = (T)value;
        }

        public void Add(T item)
        {
            // Adds beyond capacity are dropped silently.
            if (_items.Count < _maxCount)
            {
                _items.Add(item);
            }
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        /// <summary>
        /// Insert and RemoveAt shift later items and do not check capacity.
        /// </summary>
        public void Insert(int index, T item)
        {
            _items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }
        
        /// <summary>
        /// Pads with default(T) up to capacity, so 2 items with capacity 5 get 3 defaults appended;
        /// once full it does nothing.
        /// </summary>
        private void Grow()
        {
            for (var i = _items.Count; i < _maxCount; ++i)
            {
                _items.Add(default(T));
            }
        }
    }
}
