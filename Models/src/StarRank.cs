/*
 * A leaderboard row for star rankings, serialized with MessagePack; members marked SqlParameter
 * map to database parameters, while Place is not marked. The three CopyFrom overloads overwrite
 * different subsets of fields from another row, a Player or a PlayerInfo.
 */
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject(false)]
    public class StarRank
    {
        [Key(0)]
        public int Place { get; set; }

        [SqlParameter]
        [Key(1)]
        public int UserId { get; set; }

        [SqlParameter]
        [Key(2)]
        public string NickName { get; set; }

        [SqlParameter]
        [Key(3)]
        public string HeadIcon { get; set; }

        [SqlParameter]
        [Key(4)]
        public string HeadFrame { get; set; }

        [SqlParameter]
        [Key(5)]
        public Sex Sex { get; set; }

        [SqlParameter]
        [Key(6)]
        public string Fashion { get; set; }

        [SqlParameter]
        [Key(7)]
        public int Star { get; set; }

        /// <summary>
        /// Copies every field, including Place and Star.
        /// </summary>
        public void CopyFrom(StarRank other)
        {
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            Fashion = other.Fashion;
            Star = other.Star;
        }

        /// <summary>
        /// Updates identity and appearance only; Place and Star are left as they were.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
            Fashion = player.Fashion;
        }

        /// <summary>
        /// Also leaves UserId untouched, refreshing just the display fields.
        /// </summary>
        public void CopyFrom(PlayerInfo playerInfo)
        {
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
            Fashion = playerInfo.Fashion;
        }
    }
}
