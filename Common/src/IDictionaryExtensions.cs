/*
 * Recovers the concrete sync dictionary type behind an IDictionary through an as-cast.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Common
{
    public static class IDictionaryExtensions
    {
        /// <summary>
        /// Returns null when the dictionary is not an IntKeySyncDictionary of the same value type,
        /// so callers must check the result before use; the two methods below behave the same way
        /// for their key types.
        /// </summary>
        public static IntKeySyncDictionary<TValue> AsIntKeySyncDictionary<TValue>(this IDictionary<int, TValue> dictionary)
            where TValue : INotifyPropertyChanged
        {
            return dictionary as IntKeySyncDictionary<TValue>;
        }

        public static LongKeySyncDictionary<TValue> AsLongKeySyncDictionary<TValue>(this IDictionary<long, TValue> dictionary)
            where TValue : INotifyPropertyChanged
        {
            return dictionary as LongKeySyncDictionary<TValue>;
        }

        public static StrKeySyncDictionary<TValue> AsStrKeySyncDictionary<TValue>(this IDictionary<string, TValue> dictionary)
            where TValue : INotifyPropertyChanged
        {
            return dictionary as StrKeySyncDictionary<TValue>;
        }
    }
}
