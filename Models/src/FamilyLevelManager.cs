using Common;
using System.Linq;

namespace Models
{
    public class FamilyLevelManager : Singleton<FamilyLevelManager>
    {
        public FamilyLevelItem[] Table { get; private set; }

        public void Start()
        {
            Table = Singleton<ConfigManager>.Instance.Get<FamilyLevelItem[]>("FamilyLevelTable.json");
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Returns the last row whose threshold is at or below vitality. With thresholds 0, 500 and
        /// 1500, vitality 800 gives the 500 row.
        /// </summary>
        public FamilyLevelItem GetItem(int vitality)
        {
            for (var i = 0; i < Table.Length; i++)
            {
                var item = Table[i];
                if (vitality < item.ThresholdVitality)
                {
                    // Vitality below the first threshold still maps to the first row.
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

            // Vitality at or past the last threshold gets the last row. An empty table throws
            // here, and a null Table throws before Start.
            return Table.Last();
        }
    }
}
