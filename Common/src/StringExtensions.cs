/*
 * Parses comma-separated text such as "1,2,3" into a Vector3, setting absent components to 0.
 */
using System;

namespace Common
{
    public static class StringExtensions
    {
        public static UnityEngine.Vector3 ToVector3(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return UnityEngine.Vector3.zero;
            }
            // Items past the third are ignored. float.Parse uses the current culture and throws on
            // text it cannot read, such as the empty item in "1,,2".
            string[] array = str.Split(',');
            if (array.Length >= 3)
            {
                return new UnityEngine.Vector3(float.Parse(array[0]), float.Parse(array[1]), float.Parse(array[2]));
            }
            if (array.Length >= 2)
            {
                return new UnityEngine.Vector3(float.Parse(array[0]), float.Parse(array[1]), 0f);
            }
            if (array.Length >= 1)
            {
                return new UnityEngine.Vector3(float.Parse(array[0]), 0f, 0f);
            }
            return UnityEngine.Vector3.zero;
        }
    }
}
