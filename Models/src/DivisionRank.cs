/*
 * Stores one entry of the division ranking, serialized with MessagePack under fixed integer keys.
 * Changing a Key number breaks data that was already serialized. DivisionName is not stored. It is
 * looked up from DivisionExp through DivisionManager, so Start must have run first. The three
 * CopyFrom overloads copy different sets of fields.
 */
using MessagePack;
using Common;

namespace Models
{
    /// <summary>
    /// 段位排行
    /// </summary>
    [MessagePackObject()]
    public class DivisionRank
    {
        /// <summary>
        /// 位置(排名)
        /// </summary>
        [Key(0)]
        public int Place
        {
            get;
            set;
        }

        /// <summary>
        /// Place is the only keyed member here without SqlParameter.
        /// </summary>
        [SqlParameter()]
        [Key(1)]
        public int UserId
        {
            get;
            set;
        }

        [SqlParameter()]
        [Key(2)]
        public string NickName
        {
            get;
            set;
        }

        [SqlParameter()]
        [Key(3)]
        public string HeadIcon
        {
            get;
            set;
        }

        [SqlParameter()]
        [Key(4)]
        public string HeadFrame
        {
            get;
            set;
        }

        [SqlParameter()]
        [Key(5)]
        public Sex Sex
        {
            get;
            set;
        }

        [SqlParameter()]
        [Key(6)]
        public string Fashion
        {
            get;
            set;
        }

        /// <summary>
        /// 段位经验
        /// </summary>
        [SqlParameter()]
        [Key(7)]
        public int DivisionExp { get; set; }
        /// <summary>
        /// 段位名
        /// </summary>
        [IgnoreMember()]
        public string DivisionName
        {
            // Uses the experience-based GetItem, so an experience value outside the table still
            // resolves to the first or last row.
            get { return DivisionManager.Instance.GetItem(DivisionExp).Name; }
        }
        /// <summary>
        /// 胜算值
        /// </summary>
        [SqlParameter()]
        [Key(8)]
        public float WinRate { get; set; }

        public void CopyFrom(DivisionRank other)
        {
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            Fashion = other.Fashion;
            DivisionExp = other.DivisionExp;
            WinRate = other.WinRate;
        }

        /// <summary>
        /// Copies only the player's identity and appearance fields. Place, DivisionExp and WinRate
        /// keep their current values.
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
        /// Copies only appearance fields. UserId, Place, DivisionExp and WinRate keep their current
        /// values.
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
