/*
 * Loads the VIP level table from VipLevelTable.json, with each row giving a growth threshold, its
 * level, daily and weekly awards, privileges and mail template names. GetItem maps a growth value
 * to the row whose threshold it has reached, and ClampGrowth keeps growth between 0 and the last
 * row's threshold. Start must run before any lookup, and the table must be non-empty because Last
 * throws on an empty array.
 */
using Common;
using System.Linq;

namespace Models
{
    public class VipLevelItem
    {
        public int ThresholdGrowth { get; set; }
        public int Level { get; set; }
        public int UpGrowth { get; set; }
        public string DailyAwardIcon { get; set; }
        public string DailyAwardDescription { get; set; }
        public string[] DailyAwards { get; set; }
        public string WeeklyAwardIcon { get; set; }
        public string WeeklyAwardDescription { get; set; }
        public string[] WeeklyAwards { get; set; }
        public VipPrivilege[] BasePrivileges { get; set; }
        public VipPrivilege[] FamilyOwnerPrivileges { get; set; }
        public string PlayerVipRenewMailTemplate { get; set; }
        public string FamilyVipRenewMailTemplate { get; set; }
        public string VipUpLevelMailTemplate { get; set; }
    }

    public class VipLevelManager : Singleton<VipLevelManager>
    {
        public VipLevelItem[] Table { get; private set; }

        public int MinGrowth { get { return 0; } }
        /// <summary>
        /// The upper growth bound is the last row's threshold, which assumes rows are ordered by
        /// rising threshold.
        /// </summary>
        public int MaxGrowth { get { return Table.Last().ThresholdGrowth; } }

        public void Start()
        {
            Table = Singleton<ConfigManager>.Instance.Get<VipLevelItem[]>("VipLevelTable.json");
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Returns the last row whose threshold is at or below growth. With thresholds 0, 100 and
        /// 300: growth 150 stops at the row for 300 and returns the 100 row; growth 300 or more
        /// runs past the end and gets the last row; growth below the first threshold returns the
        /// first row.
        /// </summary>
        public VipLevelItem GetItem(int growth)
        {
            for (int i = 0; i < Table.Length; i++)
            {
                var item = Table[i];
                if (growth < item.ThresholdGrowth)
                {
                    if (i > 0)
                        return Table[i - 1];
                    else return item;
                }
            }
            return Table.Last();
        }

        /// <summary>
        /// With MaxGrowth 300, -5 becomes 0, 450 becomes 300, and 120 is unchanged.
        /// </summary>
        public int ClampGrowth(int growth)
        {
            if (growth < MinGrowth)
                growth = MinGrowth;
            else if (growth > MaxGrowth)
                growth = MaxGrowth;
            return growth;
        }

        /// <summary>
        /// In-place form of the overload above.
        /// </summary>
        public void ClampGrowth(ref int growth)
        {
            growth = ClampGrowth(growth);
        }
    }
}
