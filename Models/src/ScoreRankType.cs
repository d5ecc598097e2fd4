/*
 * Score rank periods ThisWeek, LastWeek and Top; ThisWeek is default.
 */
namespace Models
{
    public enum ScoreRankType
    {
        ThisWeek,
        LastWeek,
        Top
    }
}
