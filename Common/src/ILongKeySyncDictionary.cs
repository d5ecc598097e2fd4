/*
 * Non-generic view of a long-keyed dictionary. It reports adds, removes and item changes through
 * settable callbacks, and lets callers walk, read, add and remove entries as plain objects.
 */
using System;

namespace Common
{
    public interface ILongKeySyncDictionary
    {
        Action<ILongKeySyncDictionary, long, object> OnAdd { get; set; }
        Action<ILongKeySyncDictionary, long, object> OnRemove { get; set; }
        Action<ILongKeySyncDictionary, object> OnItemChanged { get; set; }

        Type GetValueType();
        bool Foreach(Func<long, object, bool> callback);
        object GetValue(long key);
        void Add(long key, object value);
        bool Remove(long key);
    }
}
