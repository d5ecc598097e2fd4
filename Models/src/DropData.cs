/*
 * Defines the serialized outcome of a drop and the config rule behind it. DropResult is sent with
 * MessagePack using the fixed keys 0 to 3. DropScheme is plain data describing probability, value
 * ranges, count ranges and a limit. Neither class contains any logic.
 */
using System;
using MessagePack;
using Common;

namespace Models
{
    [MessagePackObject()]
    public class DropResult
    {
        [Key(0)]
        public DropType Type { get; set; }

        [Key(1)]
        public int IntValue { get; set; }

        [Key(2)]
        public string StrValue { get; set; }

        [Key(3)]
        public int StrValueCount { get; set; }
    }

    public class DropScheme
    {
        public DropType Type { get; set; }

        public int Probability { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int MinCount { get; set; }

        public int MaxCount { get; set; }

        public int LimitAmount { get; set; }

        public string[] Values { get; set; }
    }
}
