/*
 * Chapter cover states with the same three names as AchievementState; Unfinished is the default.
 */
namespace Models
{
    public enum ChapterCoverState
    {
        Unfinished,
        Finished,
        Taken
    }
}
