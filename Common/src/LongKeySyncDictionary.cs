/*
 * Specializes SyncDictionary for long keys and exposes it through the untyped
 * ILongKeySyncDictionary interface. The add and remove hooks forward to OnAdd and OnRemove, and
 * also attach or detach a PropertyChanged handler on the value. Any later change to a stored item
 * is then reported through OnItemChanged, with the item itself as the second argument.
 */
using System;

namespace Common
{
    public class LongKeySyncDictionary<TValue> : SyncDictionary<long, TValue>, ILongKeySyncDictionary
        where TValue : System.ComponentModel.INotifyPropertyChanged
    {
        public Action<ILongKeySyncDictionary, long, object> OnAdd { get; set; }
        public Action<ILongKeySyncDictionary, long, object> OnRemove { get; set; }
        
        public Action<ILongKeySyncDictionary, object> OnItemChanged { get; set; }

        /// <summary>
        /// Visits pairs in enumeration order and returns false at the first callback that returns
        /// false. True means every pair was visited, which is also the result for an empty
        /// dictionary.
        /// </summary>
        public bool Foreach(Func<long, object, bool> callback)
        {
            foreach (var pair in this)
            {
                if (!callback(pair.Key, pair.Value))
                {
                    return false;
                }
            }

            return true;
        }

        public object GetValue(long key)
        {
            return this[key];
        }

        public void Add(long key, object value)
        {
            base.Add((object)key, value);
        }
        
        protected override void NotifyAdd(long key, TValue value)
        {
            OnAdd?.Invoke(this, key, value);
            // The handler is attached after OnAdd runs, so property changes raised inside OnAdd
            // are not relayed.
            value.PropertyChanged += ItemPropertyChanged;
        }

        protected override void NotifyRemove(long key, TValue value)
        {
            // The handler is detached before OnRemove runs, so changes made inside OnRemove are
            // not relayed.
            value.PropertyChanged -= ItemPropertyChanged;
            OnRemove?.Invoke(this, key, value);
        }

        private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnItemChanged?.Invoke(this, sender);
        }
    }
}
