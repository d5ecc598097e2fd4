/*
 * Holds one entry of a pass ranking, serialized by MessagePack under integer keys 0 to 8. Level is
 * worked out from the chapter and level indices. Three CopyFrom overloads each copy a different
 * subset of fields.
 */
using MessagePack;
using Common;

namespace Models
{
    /// <summary>
    /// With false, MessagePack writes members by their Key numbers rather than by property name, so
    /// renumbering a key breaks data that was already written.
    /// </summary>
    [MessagePackObject(false)]
    public class PassRank
    {
        [Key(0)]
        public int Place { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(1)]
        public int UserId { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(2)]
        public string NickName { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(3)]
        public string HeadIcon { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(4)]
        public string HeadFrame { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(5)]
        public Sex Sex { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(6)]
        public string Fashion { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(7)]
        public int ChapterIndex { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(8)]
        public int LevelIndex { get; set; }

        /// <summary>
        /// IgnoreMember keeps this derived value out of the serialized form.
        /// </summary>
        [IgnoreMember]
        public PVELevel Level
        {
            get
            {
                // A negative index in either field means there is no level, and the property
                // returns null.
                if (ChapterIndex >= 0 && LevelIndex >= 0)
                {
                    return Singleton<PVEChapterManager>.Instance.
                        Chapters[ChapterIndex].Levels[LevelIndex];
                }
                return null;
            }
        }

        public void CopyFrom(PassRank other)
        {
            Place = other.Place;
            UserId = other.UserId;
            NickName = other.NickName;
            HeadIcon = other.HeadIcon;
            HeadFrame = other.HeadFrame;
            Sex = other.Sex;
            Fashion = other.Fashion;
            ChapterIndex = other.ChapterIndex;
            LevelIndex = other.LevelIndex;
        }

        /// <summary>
        /// Place, ChapterIndex and LevelIndex keep their old values, so only identity and
        /// appearance fields are replaced.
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

        public void CopyFrom(PlayerInfo playerInfo)
        {
            // Unlike the Player overload, this one also leaves UserId unchanged and takes only the
            // appearance fields.
            NickName = playerInfo.NickName;
            HeadIcon = playerInfo.HeadIcon;
            HeadFrame = playerInfo.HeadFrame;
            Sex = playerInfo.Sex;
            Fashion = playerInfo.Fashion;
        }
    }
}
