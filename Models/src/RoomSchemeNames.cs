/*
 * Room scheme name strings; identifiers that would start with a digit take an underscore prefix,
 * since C# forbids that.
 */
namespace Models
{
    public static class RoomSchemeNames
    {
        public const string Match = "Match";
        public const string Solo = "Solo";
        public const string _1V1 = "1V1";
        public const string _2V2 = "2V2";
        public const string _3V3 = "3V3";
        public const string LastStand = "LastStand";
    }
}
