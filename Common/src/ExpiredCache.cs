/*
 * A keyed cache whose entries carry an expiry time but stay readable until CheckExpired removes
 * them, so expiry takes effect only when a caller invokes CheckExpired. Every operation holds one
 * lock, and the OnAdd and OnRemove callbacks run inside it.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class ExpiredCache<TKey, TValue>
    {
        private class Item
        {
            public TValue Value { get; set; }
            public DateTime ExpiredTime { get; set; }
        }

        private readonly Dictionary<TKey, Item> _items = new Dictionary<TKey, Item>();
        private readonly object _lock = new object();

        public Action<ExpiredCache<TKey, TValue>, TKey, TValue> OnAdd { get; set; }
        public Action<ExpiredCache<TKey, TValue>, TKey, TValue> OnRemove { get; set; }

        /// <summary>
        /// Reads under the lock, so calls that run alongside Add or Remove are synchronized.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_lock)
            {
                if (_items.TryGetValue(key, out var item))
                {
                    value = item.Value;
                    return true;
                }
            }

            value = default;
            return false;
        }

        public void Add(TKey key, TValue value, TimeSpan duration)
        {
            lock (_lock)
            {
                // Adding an existing key first removes the old entry, so OnRemove fires for the
                // old value before OnAdd fires; calling Remove while the lock is already held
                // works because C# locks are reentrant.
                Remove(key);
                // Expiry uses local DateTime.Now: an entry added with a 30 second duration at time
                // T expires at T+30s.
                _items.Add(key, new Item { Value = value, ExpiredTime = DateTime.Now + duration });
                OnAdd?.Invoke(this, key, value);
            }
        }

        public bool Remove(TKey key)
        {
            return Remove(key, out var _);
        }

        public bool Remove(TKey key, out TValue value)
        {
            lock (_lock)
            {
                if (_items.TryGetValue(key, out var item))
                {
                    value = item.Value;
                    _items.Remove(key);
                    OnRemove?.Invoke(this, key, value);
                    return true;
                }
            }

            value = default;
            return false;
        }

        public void CheckExpired()
        {
            lock (_lock)
            {
                // An entry is removed once its expiry time is less than or equal to now, so an
                // entry expiring at T+30s goes at exactly that time, and OnRemove fires for each
                // removed entry.
                _items.RemoveAll((key, item) => item.ExpiredTime <= DateTime.Now, (key, item) => OnRemove?.Invoke(this, key, item.Value));
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                // OnRemove fires for each entry before the dictionary is emptied.
                foreach (var datum in _items)
                {
                    OnRemove?.Invoke(this, datum.Key, datum.Value.Value);
                }

                _items.Clear();
            }
        }
    }
}
