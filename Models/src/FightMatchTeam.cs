using System.Collections.Generic;
using MessagePack;

namespace Models
{
    /// <summary>
    /// The groups that fight on one side of a match.
    /// </summary>
    [MessagePackObject]
    public class FightMatchTeam
    {
        [Key(0)]
        public List<FightMatchGroup> Groups { get; set; }
    }
}
