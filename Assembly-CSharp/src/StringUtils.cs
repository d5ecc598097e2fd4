using System;
using Common;

/// <summary>
/// Text and time helpers of the screens.
/// </summary>
public static class StringUtils
{
    /// <summary>
    /// Unix seconds as local time.
    /// </summary>
    public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
    {
        return UnixTimestamp.ToDateTime(unixTimeStamp).ToLocalTime();
    }
}
