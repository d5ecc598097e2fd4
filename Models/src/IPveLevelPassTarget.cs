/*
 * Read-only PVE level pass target: name, collect type, cell and card define names, and amount.
 */
namespace Models
{
    public interface IPveLevelPassTarget
    {
        string Name { get; }
        PveLevelCollectType CollectType { get; }
        string CellDefineName { get; }
        string CardDefineName { get; }
        int Amount { get; }
    }
}
