using System.Text;
using UnityEngine;

/// <summary>
/// 日志辅助
/// </summary>
public static class DebugHelp
{
    /// <summary>
    /// Formats a log line with coloured arguments (rich text for the console). The arguments come
    /// in pairs, value then colour: Colour("View:{0} -> {1}", name, Color.yellow, "打开", Color.green)
    /// gives "View:&lt;color=#FFEB04&gt;name&lt;/color&gt; -> &lt;color=#00FF00&gt;打开&lt;/color&gt;". A value not
    /// followed by a Color is used as it is.
    /// </summary>
    public static string Colour(string format, params object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return format;
        }

        var values = new System.Collections.Generic.List<object>(args.Length);
        for (int i = 0; i < args.Length; i++)
        {
            object value = args[i];
            if (i + 1 < args.Length && args[i + 1] is Color color)
            {
                values.Add(string.Format("<color=#{0}>{1}</color>", ToHex(color), value));
                i++;
            }
            else
            {
                values.Add(value);
            }
        }

        return string.Format(format, values.ToArray());
    }

    static string ToHex(Color color)
    {
        var sb = new StringBuilder(6);
        sb.Append(ToByte(color.r).ToString("X2"));
        sb.Append(ToByte(color.g).ToString("X2"));
        sb.Append(ToByte(color.b).ToString("X2"));
        return sb.ToString();
    }

    static int ToByte(float channel)
    {
        int value = (int)System.Math.Round(channel * 255f);
        return value < 0 ? 0 : (value > 255 ? 255 : value);
    }
}
