using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// One entry of PVELevels.json, keyed by level name. The links (Name, Chapter, AbsoluteIndex,
    /// AbsoluteNext) are not in the file; PVEChapterManager sets them when it loads the chapters.
    /// </summary>
    public class PVELevel
    {
        [JsonIgnore]
        public string Name { get; set; }
        /// <summary>
        /// The chapter that lists this level.
        /// </summary>
        [JsonIgnore]
        public PVEChapter Chapter { get; set; }
        /// <summary>
        /// Position in PVEChapterManager.Levels, counting every chapter's levels in order.
        /// </summary>
        [JsonIgnore]
        public int AbsoluteIndex { get; set; }
        /// <summary>
        /// The level after this one across chapters; null for the last level.
        /// </summary>
        [JsonIgnore]
        public PVELevel AbsoluteNext { get; set; }

        public string Title { get; set; }
        public string Title2 { get; set; }
        /// <summary>
        /// The map the level's fight is played on.
        /// </summary>
        public string MapName { get; set; }
        /// <summary>
        /// DropDefine name of the level's awards; empty for none.
        /// </summary>
        public string DropName { get; set; }
        /// <summary>
        /// Story lines played before the fight, during it and after a pass; empty for none.
        /// </summary>
        public string StartStoryLineName { get; set; }
        public string MiddleStoryLineName { get; set; }
        public string EndStoryLineName { get; set; }
        /// <summary>
        /// Length of the fight in milliseconds.
        /// </summary>
        public long ChuZhiDurationMs { get; set; }
        /// <summary>
        /// Remaining milliseconds needed for one, two and three stars, so Star1Score is the
        /// smallest.
        /// </summary>
        public long Star1Score { get; set; }
        public long Star2Score { get; set; }
        public long Star3Score { get; set; }
    }
}
