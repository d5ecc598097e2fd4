/*
 * Adapts the generic string-keyed SyncDictionary to the non-generic IStrKeySyncDictionary. The
 * base class's add and remove notifications become the OnAdd and OnRemove callbacks. While an item
 * is stored, the dictionary listens to its PropertyChanged and forwards each change as
 * OnItemChanged, passing the item as sender.
 */
using System;
using System.ComponentModel;

namespace Common
{
    public class StrKeySyncDictionary<TValue> : SyncDictionary<string, TValue>, IStrKeySyncDictionary
        where TValue : INotifyPropertyChanged
    {
        public Action<IStrKeySyncDictionary, string, object> OnAdd { get; set; }
        public Action<IStrKeySyncDictionary, string, object> OnRemove { get; set; }
        public Action<IStrKeySyncDictionary, object> OnItemChanged { get; set; }

        /// <summary>
        /// Stops at the first callback that returns false and reports false; true means every entry
        /// was visited.
        /// </summary>
        public bool Foreach(Func<string, object, bool> callback)
        {
            foreach (var kv in this)
            {
                if (!callback(kv.Key, kv.Value))
                {
                    return false;
                }
            }

            return true;
        }

        public object GetValue(string key)
        {
            return this[key];
        }

        public void Add(string key, object value)
        {
            // The key is cast to object so the call binds to a base Add overload that takes
            // objects.
            base.Add((object)key, value);
        }

        protected override void NotifyAdd(string key, TValue value)
        {
            OnAdd?.Invoke(this, key, value);
            // The handler is attached only after OnAdd runs, so a property change raised inside
            // OnAdd is not forwarded.
            value.PropertyChanged += ItemPropertyChanged;
        }

        protected override void NotifyRemove(string key, TValue value)
        {
            // Detaching first means a removed item no longer raises OnItemChanged, including from
            // inside OnRemove.
            value.PropertyChanged -= ItemPropertyChanged;
            OnRemove?.Invoke(this, key, value);
        }
        
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemChanged?.Invoke(this, sender);
        }
    }
}
