using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// One entry of the PVEChapters.json array. LevelNames are keys of PVELevels.json in play
    /// order; PVEChapterManager resolves them into Levels and sets Index, Prior and Next.
    /// </summary>
    public class PVEChapter
    {
        public string Title { get; set; }
        /// <summary>
        /// Prefab of the chapter's map.
        /// </summary>
        public string Prefab { get; set; }
        public string BgmPath { get; set; }
        /// <summary>
        /// ChapterCover name whose progress the chapter shows in the collection book.
        /// </summary>
        public string ChapterCover { get; set; }
        public string[] LevelNames { get; set; }

        /// <summary>
        /// Position in PVEChapterManager.Chapters.
        /// </summary>
        [JsonIgnore]
        public int Index { get; set; }
        [JsonIgnore]
        public PVEChapter Prior { get; set; }
        [JsonIgnore]
        public PVEChapter Next { get; set; }
        [JsonIgnore]
        public PVELevel[] Levels { get; set; }
    }
}
