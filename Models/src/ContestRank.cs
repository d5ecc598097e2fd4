/*
 * Holds one serialized contest leaderboard row: the player's place, identity, look, score and
 * award string.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject()]
    public class ContestRank
    {
        /// <summary>
        /// The Key numbers fix the array positions on the wire, so both sides must share this
        /// layout.
        /// </summary>
        [Key(0)]
        public int Place { get; set; }
        [Key(1)]
        public int UserId { get; set; }
        [Key(2)]
        public string NickName { get; set; }
        [Key(3)]
        public string HeadIcon { get; set; }
        [Key(4)]
        public string HeadFrame { get; set; }
        [Key(5)]
        public Sex Sex { get; set; }
        [Key(6)]
        public string Fashion { get; set; }
        [Key(7)]
        public int Score { get; set; }
        /// <summary>
        /// Holds the award as a string, the same form ContestAwardScheme.Award uses to look up an
        /// AwardDefine.
        /// </summary>
        [Key(8)]
        public string Award { get; set; }
    }
}
