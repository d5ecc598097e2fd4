using Common;
using System.Linq;

namespace Models
{
    public class PropsCardLevelManager : Singleton<PropsCardLevelManager>
    {
        public PropsCardLevelItem[] Table { get; private set; }

        /// <summary>
        /// The level of a card that is not owned yet; every card starts locked at this level.
        /// </summary>
        public int MinLevel
        {
            get { return 0; }
        }

        public void Start()
        {
            Table = Singleton<ConfigManager>.Instance.Get<PropsCardLevelItem[]>("PropsCardLevelTable.json");
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Returns the last row whose Level is at or below level. With rows 0, 1 and 2, level 1
        /// gives the 1 row, level 5 the 2 row, and a level below the first row the first row.
        /// </summary>
        public PropsCardLevelItem GetItem(int level)
        {
            for (var i = 0; i < Table.Length; i++)
            {
                var item = Table[i];
                if (level < item.Level)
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

            // An empty table throws here, and a null Table throws before Start.
            return Table.Last();
        }
    }
}
