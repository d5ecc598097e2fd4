using System.Collections.Generic;
using MessagePack;

namespace Models
{
    /// <summary>
    /// Players who entered a match together.
    /// </summary>
    [MessagePackObject]
    public class FightMatchGroup
    {
        [Key(0)]
        public List<FightMatchMember> Members { get; set; }
    }
}
