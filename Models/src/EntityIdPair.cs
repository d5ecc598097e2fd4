/*
 * MessagePack pair of start and end cell ids, keyed 0 and 1.
 */
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct EntityIdPair
    {
        [Key(0)] public long StartCellId;
        [Key(1)] public long EndCellId;
    }
}
