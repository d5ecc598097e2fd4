/*
 * Activity definition loaded from a JSON define file, with checks for whether an activity is open
 * or valid at a given moment. InOpenTimeRange picks one rule by Type: a fixed date range, a window
 * of days after the player's account creation, or a match on the current weekday, day of month or
 * month. InValidityTimeRange uses its own range only for Specified activities and otherwise falls
 * back to the open check.
 */
using System;

namespace Models
{
    [Common.DefineAttribute("ActivityDefines.json")]
    public class ActivityDefine : Common.Define
    {
        public ActivityType Type { get; set; }

        public int Order { get; set; }

        public string OpenDescription { get; set; }

        public string Rules { get; set; }

        public string Image { get; set; }

        public bool IsSpecial { get; set; }

        public bool IsOnlyGuset { get; set; }

        public string JumpView { get; set; }

        public string JumpParam { get; set; }

        public RangeDateTime OpenTimeRange { get; set; }

        public RangeDateTime ValidityTimeRange { get; set; }

        public RangeInt OpenAfterRegisterRange { get; set; }

        public DayOfWeek[] OpenDayOfWeeks { get; set; }

        public int[] OpenDayOfMonths { get; set; }

        public int[] OpenMonthOfYears { get; set; }

        /// <summary>
        /// Returns false for any unhandled type, and for AfterRegister when no player is passed.
        /// Example: a player created on the 1st with a range of 3 to 7 is open from the 4th through
        /// the 8th at the same time of day, both ends inclusive.
        /// </summary>
        public bool InOpenTimeRange(DateTime now, Player player = null)
        {
            switch (Type)
            {
                case ActivityType.Specified:
                    return OpenTimeRange.In(now);

                case ActivityType.AfterRegister:
                    if (player != null)
                    {
                        DateTime dateTime = Common.ServerTimestamp.Instance.ConvertToDateTime(player.CreateTimestamp);
                        DateTime from = dateTime.AddDays(OpenAfterRegisterRange.MinValue);
                        DateTime to = dateTime.AddDays(OpenAfterRegisterRange.MaxValue);
                        return now >= from && now <= to;
                    }
                    break;

                case ActivityType.Weekly:
                    // Weekly, Monthly and Yearly compare only one date part, so the activity is
                    // open for the whole matching day or month.
                    return Array.Exists(OpenDayOfWeeks, day => day == now.DayOfWeek);

                case ActivityType.Monthly:
                    return Array.Exists(OpenDayOfMonths, day => day == now.Day);

                case ActivityType.Yearly:
                    return Array.Exists(OpenMonthOfYears, month => month == now.Month);
            }
            return false;
        }

        public bool InValidityTimeRange(DateTime now, Player player = null)
        {
            switch (Type)
            {
                case ActivityType.Specified:
                    return ValidityTimeRange.In(now);

                case ActivityType.AfterRegister:
                case ActivityType.Weekly:
                case ActivityType.Monthly:
                case ActivityType.Yearly:
                    return InOpenTimeRange(now, player);
            }
            return false;
        }
    }
}
