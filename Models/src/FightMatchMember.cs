using System;
using MessagePack;

namespace Models
{
    /// <summary>
    /// One player waiting in a match.
    /// </summary>
    [MessagePackObject]
    public class FightMatchMember
    {
        [Key(0)]
        public int UserId { get; set; }

        // Key 1 is reserved: the formatter writes nil there and skips it on read.

        [Key(2)]
        public PlayerInfo Info { get; set; }

        [Key(3)]
        public DateTime StartTime { get; set; }
    }
}
