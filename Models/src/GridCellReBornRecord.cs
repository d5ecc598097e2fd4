/*
 * MessagePack record of a reborn cell: its grid id and the full LineCell value.
 */
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct GridCellReBornRecord
    {
        [Key(0)] public long LineGridId;
        [Key(1)] public LineCell LineCell;
    }
}
