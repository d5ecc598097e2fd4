/*
 * A leaderboard row for score rankings, serialized with MessagePack, with the SqlParameter members
 * used as database parameters; Place has no SqlParameter, so it is filled in separately from the
 * stored columns. The CopyFrom overloads refresh a row from another row, a Player or a PlayerInfo,
 * each touching a different subset of fields.
 */
using Common;
using Models;
using MessagePack;

namespace Models
{
    [MessagePackObject(false)]
    public class ScoreRank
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
        public int Score { get; set; }

        /// <summary>
        /// Not serialized; looked up through ScoreManager from the current Score on each read, so
        /// it requires that manager to have an item for that score.
        /// </summary>
        [IgnoreMember]
        public string ScoreName { get { return Singleton<ScoreManager>.Instance.GetItem(Score).Name; } }

        [SqlParameter]
        [Key(8)]
        public float WinRate { get; set; }

        /// <summary>
        /// Copies every stored field, including Place, Score and WinRate.
        /// </summary>
        public void CopyFrom(ScoreRank other)
        {
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            Fashion = other.Fashion;
            Score = other.Score;
            WinRate = other.WinRate;
        }

        /// <summary>
        /// Refreshes only identity and appearance; Place, Score and WinRate keep their existing
        /// values.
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
        /// Like the Player overload, but UserId is also left unchanged, so only the display fields
        /// are updated.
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
