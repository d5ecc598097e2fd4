/*
 * Three achievement states in order; Unfinished is zero, so any unset value reads as Unfinished.
 */
namespace Models
{
    public enum AchievementState
    {
        Unfinished,
        Finished,
        Taken
    }
}
