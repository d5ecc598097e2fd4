/*
 * Shared game limits and props define names as compile-time constants.
 */
namespace Models
{
    public static class GameConsts
    {
        public const int MaxPVEStar = 3;
        public const int MaxPropsCardSuitCount = 3;
        public const int MaxPropsCardSuitSlotCount = 4;
        public const string PassCoinPropsDefineName = "PassCoinProps";
        public const int MaxBoxCount = 4;
        public const string ContestCoinPropsDefineName = "ContestCoinProps";
        public const int MaxFamilyMemberCount = 6;
        /// <summary>
        /// DaysPerMonth is a fixed 31, independent of the actual calendar month.
        /// </summary>
        public const int DaysPerMonth = 31;
    }
}
