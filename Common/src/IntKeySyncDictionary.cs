/*
 * Extends SyncDictionary with int keys and exposes untyped callbacks. OnAdd and OnRemove are
 * raised from the add and remove hooks this class overrides, and OnItemChanged is raised whenever
 * a contained value raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Common
{
    public class IntKeySyncDictionary<TValue> : SyncDictionary<int, TValue>, IIntKeySyncDictionary
        where TValue : INotifyPropertyChanged
    {
        public Action<IIntKeySyncDictionary, int, object> OnAdd { get; set; }
        public Action<IIntKeySyncDictionary, int, object> OnRemove { get; set; }
        public Action<IIntKeySyncDictionary, object> OnItemChanged { get; set; }

        /// <summary>
        /// Stops at the first entry for which callback returns false and reports false. It returns
        /// true after visiting every entry, including when the dictionary is empty.
        /// </summary>
        public bool Foreach(Func<int, object, bool> callback)
        {
            foreach (var data in this)
            {
                if (!callback(data.Key, data.Value))
                    return false;
            }
            return true;
        }

        public object GetValue(int key)
        {
            return this[key];
        }

        public void Add(int key, object value)
        {
            // Casting the key to object makes the call bind to another Add overload instead of
            // calling back into this method.
            Add((object)key, value);
        }

        protected override void NotifyAdd(int key, TValue value)
        {
            OnAdd?.Invoke(this, key, value);
            // Subscribing after OnAdd, and unsubscribing before OnRemove below, means item changes
            // raise OnItemChanged only while the value is in the dictionary.
            value.PropertyChanged += ItemPropertyChanged;
        }

        protected override void NotifyRemove(int key, TValue value)
        {
            value.PropertyChanged -= ItemPropertyChanged;
            OnRemove?.Invoke(this, key, value);
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemChanged?.Invoke(this, sender);
        }
    }
}
