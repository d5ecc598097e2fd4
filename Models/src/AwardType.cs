/*
 * Award kinds, with Undefined at zero so an unset award type reads as Undefined.
 */
namespace Models
{
    public enum AwardType
    {
        Undefined,
        Coin,
        Diamond,
        DailyMissionPoint,
        WeeklyMissionPoint,
        Props,
        HeadFrame,
        Disguise,
        ChapterElement,

		Power,  // 体力
    }
}
