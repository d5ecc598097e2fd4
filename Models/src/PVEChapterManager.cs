using System.Collections.Generic;
using Common;

namespace Models
{
    /// <summary>
    /// Loads the PVE chapters and their levels, and links them: each chapter to its neighbours
    /// and levels, each level to its chapter and to the next level across chapters.
    /// </summary>
    public class PVEChapterManager : Singleton<PVEChapterManager>
    {
        private readonly Dictionary<string, PVELevel> _levels = new Dictionary<string, PVELevel>();

        public PVEChapter[] Chapters { get; private set; }
        /// <summary>
        /// Every chapter's levels in play order, indexed by PVELevel.AbsoluteIndex.
        /// </summary>
        public PVELevel[] Levels { get; private set; }

        public void Start()
        {
            _levels.Clear();
            Chapters = Singleton<ConfigManager>.Instance.Get<PVEChapter[]>("PVEChapters.json");
            var levels = Singleton<ConfigManager>.Instance.Get<Dictionary<string, PVELevel>>("PVELevels.json");

            var allLevels = new List<PVELevel>();
            for (var i = 0; i < Chapters.Length; i++)
            {
                var chapter = Chapters[i];
                chapter.Index = i;
                chapter.Prior = i > 0 ? Chapters[i - 1] : null;
                chapter.Next = i + 1 < Chapters.Length ? Chapters[i + 1] : null;

                var chapterLevels = new List<PVELevel>();
                foreach (var levelName in chapter.LevelNames)
                {
                    // A name missing from PVELevels.json is logged and left out, so the chapter
                    // still loads with its other levels.
                    if (!levels.TryGetValue(levelName, out var level))
                    {
                        Singleton<Logger>.Instance.LogError("The PVE level is not found: {0}", levelName);
                        continue;
                    }

                    level.Name = levelName;
                    level.Chapter = chapter;
                    level.AbsoluteIndex = allLevels.Count;
                    if (allLevels.Count > 0)
                    {
                        allLevels[allLevels.Count - 1].AbsoluteNext = level;
                    }
                    // Add throws if two chapters list the same level.
                    _levels.Add(levelName, level);
                    allLevels.Add(level);
                    chapterLevels.Add(level);
                }
                chapter.Levels = chapterLevels.ToArray();
            }
            Levels = allLevels.ToArray();
        }

        public void Stop()
        {
            _levels.Clear();
            Chapters = null;
            Levels = null;
        }

        /// <summary>
        /// Returns null for a null or unknown name, and for a level that no chapter lists.
        /// </summary>
        public PVELevel GetLevelByName(string name)
        {
            if (name != null && _levels.TryGetValue(name, out var level))
            {
                return level;
            }

            return null;
        }
    }
}
