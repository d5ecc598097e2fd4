/*
 * Converts between DateTime and Unix time in seconds or milliseconds since the epoch, clamping
 * times before the epoch to 0.
 */
using System;

namespace Common
{
    public static class UnixTimestamp
    {
        /// <summary>
        /// Kind is Unspecified, and DateTime subtraction ignores Kind, so a local DateTime passed
        /// in gives a result shifted by its UTC offset.
        /// </summary>
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static long Now => FromDateTime(DateTime.UtcNow);
        public static long NowInMilliseconds => FromDateTimeInMilliseconds(DateTime.UtcNow);

        public static long FromDateTime(DateTime dateTime)
        {
            // The cast truncates: 1.9 seconds past the epoch gives 1.
            return Math.Max((long) (dateTime - Epoch).TotalSeconds, 0L);
        }

        public static long FromDateTimeInMilliseconds(DateTime dateTime)
        {
            return Math.Max((long) (dateTime - Epoch).TotalMilliseconds, 0L);
        }

        public static DateTime ToDateTime(long unixTime)
        {
            return Epoch.AddSeconds(unixTime);
        }

        public static DateTime ToLocalDateTime(long unixTime)
        {
            return Epoch.AddSeconds(unixTime).ToLocalTime();
        }
    }
}
