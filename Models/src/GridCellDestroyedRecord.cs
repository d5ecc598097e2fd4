/*
 * MessagePack record naming a grid id and the id of its destroyed cell.
 */
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct GridCellDestroyedRecord
    {
        [Key(0)] public long LineGridId;
        [Key(1)] public long DestroyedCellId;
    }
}
