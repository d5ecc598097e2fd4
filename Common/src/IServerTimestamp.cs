/*
 * Contract for reading the current server time as longs or a DateTime, and for converting a Unix
 * timestamp.
 */
using System;

namespace Common
{
    public interface IServerTimestamp
    {
        long Now { get; }
        long NowInMilliseconds { get; }
        DateTime NowDateTime { get; }
        DateTime ConvertToDateTime(long unixTimestamp);
    }
}
