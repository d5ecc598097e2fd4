/*
 * Loads the division table and its name lists from JSON config when Start runs, and records the
 * highest division, level and star values found in the table. Two GetItem overloads find a row:
 * one by experience, using the row thresholds, and one by an exact division, level and star match.
 * The clamp helpers keep experience and division values inside the table's range. RandExp picks a
 * varied starting experience for a given tier. Start must run before anything else reads the
 * table, because DivisionTable is null until then.
 */
using System;
using System.Linq;
using Common;

namespace Models
{
    public class DivisionItem
    {
        /// <summary>
        /// 经验门槛
        /// </summary>
        public int ThresholdExp { get; set; }
        /// <summary>
        /// 段位
        /// </summary>
        public int Division { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public int DivisionLevel { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int DivisionStar { get; set; }
        /// <summary>
        /// 升级经验，若升级经验为0，则不能升级
        /// </summary>
        public int UpExp { get; set; }
        /// <summary>
        /// 段位名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// 降段特效
        /// </summary>
        public string DownEffect { get; set; }
        /// <summary>
        /// 升段特效
        /// </summary>
        public string UpEffect { get; set; }
    }

    public class DivisionManager : Singleton<DivisionManager>
    {
        /// <summary>
        /// Filled by Start from DivisionTable.json. The experience lookup assumes the rows are in
        /// ascending ThresholdExp order.
        /// </summary>
        public DivisionItem[] DivisionTable { get; private set; }
        /// <summary>
        /// 段位名
        /// </summary>
        public string[] DivisionNames { get; private set; }
        /// <summary>
        /// 按段名
        /// </summary>
        public string[] DivisionLevelNames { get; private set; }

        /// <summary>
        /// Set in Start from the maxima, because every minimum is fixed at 0.
        /// </summary>
        public int DivisionCount { get; private set; }

        public int DivisionLevelCount { get; private set; }

        public int DivisionStarCount { get; private set; }

        /// <summary>
        /// 最低段位
        /// </summary>
        public int MinDivision
        {
            get { return 0; }
        }

        public int MaxDivision { get; private set; }

        /// <summary>
        /// 最低等级
        /// </summary>
        public int MinDivisionLevel
        {
            get { return 0; }
        }

        public int MaxDivisionLevel { get; private set; }

        /// <summary>
        /// 最低星级
        /// </summary>
        public int MinDivisionStar
        {
            get { return 0; }
        }

        public int MaxDivisionStar { get; private set; }

        /// <summary>
        /// 最小段位经验
        /// </summary>
        public int MinExp
        {
            get { return 0; }
        }

        /// <summary>
        /// 最大段位经验
        /// </summary>
        public int MaxExp
        {
            // Highest exp still inside the last row. With ThresholdExp 900 and UpExp 100 this
            // gives 999; if the last row's UpExp is 0 it gives 900, that row's own
            // threshold.
            get
            {
                var last = DivisionTable.Last();
                return last.ThresholdExp + Math.Max(last.UpExp, 1) - 1;
            }
        }

        public void Start()
        {
            DivisionTable = ConfigManager.Instance.Get<DivisionItem[]>("DivisionTable.json");
            DivisionNames = ConfigManager.Instance.Get<string[]>("DivisionNames.json");
            DivisionLevelNames = ConfigManager.Instance.Get<string[]>("DivisionLevelNames.json");
            // The maxima begin at their default of 0 and are not reset here. A second Start call
            // can therefore only raise them.
            foreach (var item in DivisionTable)
            {
                if (MaxDivision < item.Division)
                {
                    MaxDivision = item.Division;
                }
                if (MaxDivisionLevel < item.DivisionLevel)
                {
                    MaxDivisionLevel = item.DivisionLevel;
                }
                if (MaxDivisionStar < item.DivisionStar)
                {
                    MaxDivisionStar = item.DivisionStar;
                }
            }
            // For example, Division values 0 through 4 give MaxDivision 4 and DivisionCount 5.
            // DivisionLevelCount is worked out the same way.
            DivisionCount = MaxDivision - MinDivision + 1;
            DivisionLevelCount = MaxDivisionLevel - MinDivisionLevel + 1;
            DivisionStarCount = MaxDivisionStar - MinDivisionStar;
        }

        public void Stop()
        {
        }

        /// <summary>
        /// 获取段位
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public DivisionItem GetItem(int exp)
        {
            // Returns the row just before the first row whose threshold is above exp. With
            // thresholds 0, 100 and 200, exp 150 stops at the 200 row and returns the 100 row. Exp
            // below the first threshold returns the first row. Exp at or above the last threshold
            // reaches the final line, which throws on an empty table.
            for (int i = 0; i < DivisionTable.Length; i++)
            {
                var division = DivisionTable[i];
                if (exp < division.ThresholdExp)
                {
                    if (i > 0)
                    {
                        return DivisionTable[i - 1];
                    }
                    return division;
                }
            }
            return DivisionTable.Last();
        }

        /// <summary>
        /// A linear scan that needs all three values to match. If several rows match, the first one
        /// wins. It returns null when no row matches.
        /// </summary>
        public DivisionItem GetItem(int division, int level, int star)
        {
            foreach (var item in DivisionTable)
            {
                if (item.Division != division)
                {
                    continue;
                }
                if (item.DivisionLevel != level)
                {
                    continue;
                }
                if (item.DivisionStar != star)
                {
                    continue;
                }

                return item;
            }
            return null;
        }

        /// <summary>
        /// Keeps exp between 0 and MaxExp. With MaxExp 999, an input of 1500 becomes 999 and an
        /// input of -5 becomes 0.
        /// </summary>
        public int ClampExp(int exp)
        {
            if (exp < MinExp)
            {
                exp = MinExp;
            }
            if (exp >= MaxExp)
            {
                exp = MaxExp;
            }
            return exp;
        }

        /// <summary>
        /// Clamps the caller's variable in place, using the value-returning overload.
        /// </summary>
        public void ClampExp(ref int exp)
        {
            exp = ClampExp(exp);
        }

        public int ClampDivision(int division)
        {
            if (division < MinDivision)
            {
                division = MinDivision;
            }
            if (division >= MaxDivision)
            {
                division = MaxDivision;
            }
            return division;
        }

        /// <summary>
        /// The parameter holds a division value, despite its name.
        /// </summary>
        public void ClampDivision(ref int exp)
        {
            exp = ClampDivision(exp);
        }

        /// <summary>
        /// Uses the division's bottom row (level 0, star 0) and its row at the global maximum level
        /// and star as the bounds. If any of the three lookups finds no row, it returns 0.
        /// </summary>
        public int RandExp(int division, int level, int star, float fluctuation)
        {
            var minExp = GetItem(division, MinDivisionLevel, MinDivisionStar);
            if (minExp == null)
            {
                return 0;
            }

            var maxExp = GetItem(division, MaxDivisionLevel, MaxDivisionStar);
            if (maxExp == null)
            {
                return 0;
            }
            var current = GetItem(division, level, star);
            if (current == null)
            {
                return 0;
            }
            // For example, threshold 500 with fluctuation 0.1 and a random offset of 0.06 gives
            // round(500 × 1.06) = 530. That value is then clamped between the bottom and top
            // thresholds.
            var exp = (int)Math.Round(current.ThresholdExp * (1.0f + SafeRandom.Instance.Next(-fluctuation, fluctuation)));
            if (exp < minExp.ThresholdExp)
            {
                exp = minExp.ThresholdExp;
            }
            if (exp > maxExp.ThresholdExp)
            {
                exp = maxExp.ThresholdExp;
            }
            return exp;
        }
    }
}
