/*
 * Extension methods on Random for floating-point ranges and for picking random elements from
 * lists, arrays and enums.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class RandomExtensions
    {
        /// <summary>
        /// The result lies in [minValue, maxValue) because NextDouble is below 1. For example,
        /// NextDouble of 0.5 with bounds 2 and 6 gives 4.
        /// </summary>
        public static double Next(this Random random, double minValue, double maxValue)
        {
            return random.NextDouble()*(maxValue - minValue) + minValue;
        }

        public static float Next(this Random random, float minValue, float maxValue)
        {
            return (float)random.NextDouble()*(maxValue - minValue) + minValue;
        }

        /// <summary>
        /// Every element is equally likely. On an empty list, Next(0, 0) returns 0 and the indexer
        /// then throws.
        /// </summary>
        public static T Range<T>(this Random random, IList<T> values)
        {
            var index = random.Next(0, values.Count);
            return values[index];
        }

        /// <summary>
        /// Removes the chosen element from the list, so repeated calls draw without repetition
        /// until the list is empty.
        /// </summary>
        public static T RangeAndRemove<T>(this Random random, IList<T> values)
        {
            var index = random.Next(0, values.Count);
            var value = values[index];
            values.RemoveAt(index);
            return value;
        }

        public static T Range<T>(this Random random, T[] values)
        {
            var index = random.Next(0, values.Length);
            return values[index];
        }

        /// <summary>
        /// T must be an enum type, or Enum.GetValues throws. Each entry of the returned value array
        /// is equally likely.
        /// </summary>
        public static T RangeEnum<T>(this Random random)
        {
            var values = Enum.GetValues(typeof(T));
            var index = random.Next(0, values.Length);
            return (T)values.GetValue(index);
        }
    }
}
