/*
 * Labels an age in days. Half an hour or less gives Language.Just, and up to 24 hours gives
 * rounded hours (0.1 days gives 2). Up to 7 days gives rounded days, and anything beyond that
 * gives OverDay with 7.
 */
using System;

public static class DaysAgoHelper
{
    public static string ToString(float daysAgo)
    {
        var ts = TimeSpan.FromDays(daysAgo);
        if (ts.TotalHours <= 0.5)
        {
            return Language.Just;
        }

        if (ts.TotalHours <= 24)
        {
            return string.Format(Language.AgoHour, (int)Math.Round(ts.TotalHours));
        }

        if (ts.TotalDays <= 7)
        {
            return string.Format(Language.AgoDay, (int)Math.Round(ts.TotalDays));
        }

        return string.Format(Language.OverDay, 7);
    }
}
