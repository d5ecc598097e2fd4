/*
 * Formats a TimeSpan as a localized string by appending each non-zero day, hour and minute part
 * followed by its unit from Language, with optional seconds or seconds with milliseconds.
 */
using System;
using System.Text;

public static class TimeSpanExtensions
{
    public static string ToStringWithUnit(this TimeSpan timeSpan, bool hasSecond = false,
        bool hasTotalMs = false)
    {
        StringBuilder stringBuilder = new StringBuilder();
        if (timeSpan.Days > 0)
        {
            stringBuilder.AppendFormat("{0}{1}", timeSpan.Days, Language.Day);
        }
        if (timeSpan.Hours > 0)
        {
            stringBuilder.AppendFormat("{0}{1}", timeSpan.Hours, Language.Hour);
        }
        if (timeSpan.Minutes > 0)
        {
            stringBuilder.AppendFormat("{0}{1}", timeSpan.Minutes, Language.Minute);
        }
        if (hasSecond)
        {
            if (hasTotalMs)
            {
                // Seconds appear only when non-zero or when nothing came before, so a zero span
                // gives "0.000{Second}".
                if (timeSpan.Seconds > 0 || timeSpan.Milliseconds > 0 || stringBuilder.Length == 0)
                {
                    // These are the span's components, not its totals, so 90.5 seconds gives
                    // 1{Minute}30.500{Second}.
                    stringBuilder.AppendFormat("{0}.{1:D3}{2}", timeSpan.Seconds, timeSpan.Milliseconds, Language.Second);
                }
            }
            else if (timeSpan.Seconds > 0 || stringBuilder.Length == 0)
            {
                stringBuilder.AppendFormat("{0}{1}", timeSpan.Seconds, Language.Second);
            }
        }
        else if (stringBuilder.Length == 0)
        {
            // Without seconds, a span under one minute would print nothing, so zero minutes is
            // written instead; for example, 45 seconds gives 0{Minute}.
            stringBuilder.AppendFormat("{0}{1}", timeSpan.Minutes, Language.Minute);
        }
        return stringBuilder.ToString();
    }
}
