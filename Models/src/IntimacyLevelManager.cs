/*
 * Loads the intimacy level table from IntimacyLevelTable.json at Start, then maps an intimacy
 * value to its level row.
 */
using Common;
using System.Linq;

namespace Models
{
    public class IntimacyLevelManager : Singleton<IntimacyLevelManager>
    {
        public IntimacyLevelItem[] Table { get; private set; }

        public void Start()
        {
            Table = Singleton<ConfigManager>.Instance.Get<IntimacyLevelItem[]>("IntimacyLevelTable.json");
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Relies on ascending thresholds and returns the row before the first threshold above
        /// intimacy. With thresholds 0, 100 and 300, a value of 150 returns the 100 row, 500
        /// returns the last row, and a value below the first threshold returns the first row.
        /// </summary>
        public IntimacyLevelItem GetItem(int intimacy)
        {
            for (var i = 0; i < Table.Length; i++)
            {
                var item = Table[i];
                if (intimacy < item.ThresholdIntimacy)
                {
                    if (i > 0)
                    {
                        return Table[i - 1];
                    }
                    else
                    {
                        return item;
                    }
                }
            }

            return Table.Last();
        }
    }
}
