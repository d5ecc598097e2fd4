/*
 * Removes every dictionary entry that matches a predicate and reports each entry that was actually
 * removed.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class DictionaryExtensions
    {
        public static void RemoveAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> onCheck, Action<TKey, TValue> onRemoved = null)
        {
            int count = dictionary.Count;
            // An empty dictionary returns before a list is rented.
            if (count <= 0)
            {
                return;
            }

            var removedList = ListPool<KeyValuePair<TKey, TValue>>.Instance.Rent();
            try
            {
                // Matches are collected first and removed afterwards, because removing from a
                // Dictionary while enumerating it invalidates the enumerator.
                foreach (var datum in dictionary)
                {
                    if (onCheck(datum.Key, datum.Value))
                    {
                        removedList.Add(datum);
                    }
                }

                foreach (var datum in removedList)
                {
                    // onRemoved runs only for keys whose Remove succeeded, and it receives the
                    // value seen during the scan; the pooled list is returned in finally even if a
                    // callback throws.
                    if (!dictionary.Remove(datum.Key))
                    {
                        continue;
                    }

                    onRemoved?.Invoke(datum.Key, datum.Value);
                }

                return;
            }
            finally
            {
                ListPool<KeyValuePair<TKey, TValue>>.Instance.Return(removedList);
            }
        }
    }
}
