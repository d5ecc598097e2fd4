/*
 * Every write funnels into Add(TKey, TValue) or Remove(TKey), which change the inner dictionary
 * first and then call the matching hook. The indexer setter, the pair overloads and the untyped
 * Add all route through those two methods. Clear reports each entry after the dictionary is empty.
 * Reads and enumeration go straight to the inner dictionary and report nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A dictionary that reports every value entering it through NotifyAdd and every value leaving
    /// it through NotifyRemove, so subclasses can follow the stored values.
    /// </summary>
    public class SyncDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public ICollection<TKey> Keys => _items.Keys;
        public ICollection<TValue> Values => _items.Values;

        /// <summary>
        /// Setting an existing key removes the old value, then adds the new one.
        /// </summary>
        public TValue this[TKey key]
        {
            get => _items[key];
            set
            {
                // Without this Remove, Add would throw on an existing key. On a new key, Remove
                // returns false, reports nothing, and the set is a plain add.
                Remove(key);
                Add(key, value);
            }
        }

        public System.Type GetValueType()
        {
            return typeof(TValue);
        }

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws ArgumentException here, before NotifyAdd, so a failed add is
            // never reported.
            _items.Add(key, value);
            NotifyAdd(key, value);
        }

        /// <summary>
        /// Untyped form for the key-specific subclasses; throws InvalidCastException on a wrong type.
        /// </summary>
        protected void Add(object key, object value)
        {
            Add((TKey)key, (TValue)value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            // The value is fetched so NotifyRemove can be given what left. A missing key returns
            // false with no notice.
            if (!_items.TryGetValue(key, out var value))
            {
                return false;
            }

            _items.Remove(key);
            NotifyRemove(key, value);
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when both key and value match. For example, with {1:"a"} stored,
            // removing (1,"b") returns false and leaves the entry.
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            // The snapshot lets hooks run after the dictionary is already empty, so a hook that
            // changes it does not break the loop.
            var items = new List<KeyValuePair<TKey, TValue>>(_items);
            _items.Clear();
            foreach (var item in items)
            {
                NotifyRemove(item.Key, item.Value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _items.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _items.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Both hooks run after the change is applied, so they see the dictionary in its new state.
        /// </summary>
        protected virtual void NotifyAdd(TKey key, TValue value)
        {
        }

        protected virtual void NotifyRemove(TKey key, TValue value)
        {
        }
    }
}
