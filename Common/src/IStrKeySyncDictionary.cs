/*
 * Non-generic view of a string-keyed dictionary. It reports adds, removes and item changes through
 * settable callbacks, and lets callers walk, read, add and remove entries as plain objects.
 */
using System;

namespace Common
{
    public interface IStrKeySyncDictionary
    {
        Action<IStrKeySyncDictionary, string, object> OnAdd { get; set; }
        Action<IStrKeySyncDictionary, string, object> OnRemove { get; set; }
        Action<IStrKeySyncDictionary, object> OnItemChanged { get; set; }

        Type GetValueType();
        bool Foreach(Func<string, object, bool> callback);
        object GetValue(string key);
        void Add(string key, object value);
        bool Remove(string key);
    }
}
