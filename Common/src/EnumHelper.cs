/*
 * Calls a callback on each value of enum T in Enum.GetValues order, and stops and returns false as
 * soon as the callback returns false.
 */
using System;

namespace Common
{
    public static class EnumHelper
    {
        public static bool Foreach<T>(Func<T, bool> callback)
        {
            foreach (var result in Enum.GetValues(typeof(T)))
            {
                if (!callback((T)result))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
