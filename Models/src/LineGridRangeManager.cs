/*
 * Loads the score ranges from LineGridRanges.json in Start and finds the range a given score has
 * reached. Start must run first, since Ranges stays null until then.
 */
using System.Linq;
using Common;

namespace Models
{
    /// <summary>
    /// 分数区间管理
    /// </summary>
    public class LineGridRangeManager: Singleton<LineGridRangeManager>
    {
        public LineGridRange[] Ranges { get; private set; }

        public void Start()
        {
            Ranges = ConfigManager.Instance.Get<LineGridRange[]>("LineGridRanges.json");
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Returns the range just before the first one whose Score exceeds score, which assumes
        /// Ranges ascend by Score. With thresholds 0, 100 and 300, a score of 150 stops at 300 and
        /// returns the 100 range. A score below the first threshold gives null.
        /// </summary>
        public LineGridRange GetUnlockedRange(int score)
        {
            for (int i = 0; i < Ranges.Length; i++)
            {
                var range = Ranges[i];

                if (score >= range.Score)
                {
                    continue;
                }

                if (i <= 0)
                {
                    return null;
                }

                return Ranges[i - 1];
            }

            return Ranges.LastOrDefault();
        }
    }
}
