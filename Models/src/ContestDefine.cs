/*
 * Describes contest settings loaded from ContestDefines.json, plus award tiers for ranges of
 * finishing places. The Award and MapName strings are resolved on each read, through the
 * DefineManager and MapManager singletons. Those managers must already be loaded before these
 * properties are read.
 */
using Common;

namespace Models
{
    public class ContestAwardScheme
    {
        public string Title { get; set; }
        public RangeInt PlaceRange { get; set; }
        public string Award { get; set; }

        /// <summary>
        /// This is not cached: each read looks up the AwardDefine whose key equals Award, so later
        /// changes to Award take effect at once.
        /// </summary>
        public AwardDefine AwardDefine
        {
            get { return Singleton<DefineManager>.Instance.GetDefine<AwardDefine>(Award); }
        }
    }

    [Define("ContestDefines.json")]
    public class ContestDefine : Define
    {
        public ContestType Type { get; set; }
        public RangeTimeSpan TimeRange { get; set; }
        public int InitialScore { get; set; }
        public int FirstObsoleteScore { get; set; }
        public int MaxRegisterCount { get; set; }
        public int RegisterScore { get; set; }
        public int RegisterDivisionExp { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public int Price { get; set; }
        public int PlayerCountPerRound { get; set; }
        public string MapName { get; set; }

        /// <summary>
        /// Resolved by name on every access; the result depends on what MapManager returns for a
        /// name it does not know.
        /// </summary>
        public Map Map
        {
            get { return Singleton<MapManager>.Instance.GetMapByName(MapName); }
        }

        /// <summary>
        /// Each scheme covers a PlaceRange of finishing places and names the award given to players
        /// in that range.
        /// </summary>
        public ContestAwardScheme[] AwardSchemes { get; set; }
        public string Resume { get; set; }
        public string Rule { get; set; }
    }
}
