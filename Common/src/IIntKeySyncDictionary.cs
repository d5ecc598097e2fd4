/*
 * Non-generic view of an int-keyed dictionary. It reports adds, removes and item changes through
 * settable callbacks, and lets callers walk, read, add and remove entries as plain objects.
 */
using System;

namespace Common
{
    public interface IIntKeySyncDictionary
    {
        Action<IIntKeySyncDictionary, int, object> OnAdd { get; set; }
        Action<IIntKeySyncDictionary, int, object> OnRemove { get; set; }
        Action<IIntKeySyncDictionary, object> OnItemChanged { get; set; }

        Type GetValueType();
        bool Foreach(Func<int, object, bool> callback);
        object GetValue(int key);
        void Add(int key, object value);
        bool Remove(int key);
    }
}
