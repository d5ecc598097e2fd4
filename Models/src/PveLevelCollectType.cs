/*
 * Collect types None, CellDefineName, CardDefineName and Both; None is default.
 */
namespace Models
{
    public enum PveLevelCollectType
    {
        None,
        CellDefineName,
        CardDefineName,
        Both
    }
}
