using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// A list that raises OnAdd and OnRemove for every item entering or leaving it, and
    /// OnItemChanged with the item whenever a stored item raises PropertyChanged. Items must be
    /// non-null.
    /// </summary>
    public class SyncList<T> : IList<T>, ISyncList where T : INotifyPropertyChanged
    {
        private readonly List<T> _items = new List<T>();

        public Action<ISyncList, object> OnAdd { get; set; }
        public Action<ISyncList, object> OnRemove { get; set; }
        public Action<ISyncList, object> OnItemChanged { get; set; }

        public int Count => _items.Count;
        public bool IsReadOnly => false;
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;

        /// <summary>
        /// Replacing an item removes the old one, then adds the new one.
        /// </summary>
        public T this[int index]
        {
            get => _items[index];
            set
            {
                NotifyRemove(_items[index]);
                _items[index] = value;
                NotifyAdd(value);
            }
        }

        object IList.this[int index]
        {
            get => this[index];
            set => this[index] = (T)value;
        }

        public Type GetValueType()
        {
            return typeof(T);
        }

        public void Add(T item)
        {
            _items.Add(item);
            NotifyAdd(item);
        }

        public void Insert(int index, T item)
        {
            _items.Insert(index, item);
            NotifyAdd(item);
        }

        public bool Remove(T item)
        {
            if (!_items.Remove(item))
            {
                return false;
            }

            NotifyRemove(item);
            return true;
        }

        public void RemoveAt(int index)
        {
            var item = _items[index];
            _items.RemoveAt(index);
            NotifyRemove(item);
        }

        public void Clear()
        {
            var items = _items.ToArray();
            _items.Clear();
            foreach (var item in items)
            {
                NotifyRemove(item);
            }
        }

        public bool Contains(T item) => _items.Contains(item);
        public int IndexOf(T item) => _items.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        int IList.Add(object value)
        {
            Add((T)value);
            return _items.Count - 1;
        }

        bool IList.Contains(object value) => value is T item && Contains(item);
        int IList.IndexOf(object value) => value is T item ? IndexOf(item) : -1;
        void IList.Insert(int index, object value) => Insert(index, (T)value);
        void IList.Remove(object value)
        {
            if (value is T item)
            {
                Remove(item);
            }
        }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        private void NotifyAdd(T item)
        {
            // Raised before the subscription, so a change made by an OnAdd handler is not reported.
            OnAdd?.Invoke(this, item);
            item.PropertyChanged += ItemPropertyChanged;
        }

        private void NotifyRemove(T item)
        {
            // Detached first, so a change made by an OnRemove handler is not reported.
            item.PropertyChanged -= ItemPropertyChanged;
            OnRemove?.Invoke(this, item);
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemChanged?.Invoke(this, sender);
        }
    }
}
