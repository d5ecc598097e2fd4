/*
 * Map usage flags; All is 7, the union of Direct, Match and Room, written to JSON as names.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Models
{
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MapUsage
    {
        All = 7,
        Direct = 1,
        Match = 2,
        Room = 4
    }
}
