/*
 * Bit flags choosing which log levels pass; Json.NET writes them as names rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
    [JsonConverter(typeof(StringEnumConverter))]
    [System.Flags]
    public enum LogMask
    {
        All = Info | Warning | Error,
        Info = 1 << 0,
        Error = 1 << 1,
        Warning = 1 << 2,
    }
}
