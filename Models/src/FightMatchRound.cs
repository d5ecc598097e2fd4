using System.Collections.Generic;
using MessagePack;

namespace Models
{
    /// <summary>
    /// The state of a match being made: its teams so far and the sizes it waits for.
    /// </summary>
    [MessagePackObject]
    public class FightMatchRound
    {
        [Key(0)]
        public List<FightMatchTeam> Teams { get; set; }

        [Key(1)]
        public string MapName { get; set; }

        [Key(2)]
        public int TeamCount { get; set; }

        [Key(3)]
        public int MemberCountPerTeam { get; set; }

        [Key(4)]
        public int MaxTotalMemberCount { get; set; }
    }
}
