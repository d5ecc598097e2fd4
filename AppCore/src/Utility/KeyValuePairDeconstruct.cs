/*
 * Extension that lets foreach and tuple syntax split a KeyValuePair into its key and value.
 */
using System.Collections.Generic;

namespace AppCore.Utility
{
    public static class KeyValuePairDeconstruct
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> src, out TKey key, out TValue value)
        {
            key = src.Key;
            value = src.Value;
        }
    }
}
