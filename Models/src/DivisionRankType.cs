/*
 * Division rank list kinds: this season, last season and Top; ThisSeason is default.
 */
namespace Models
{
    public enum DivisionRankType
    {
        ThisSeason,
        LastSeason,
        Top
    }
}
