/*
 * MessagePack record of one cell connection: operator, union, path points, both cell ids, combo
 * and max combo.
 */
using System.Collections.Generic;
using MessagePack;
namespace Models
{
    [MessagePackObject(false)]
    public struct ConnectCellRecord
    {
        [Key(0)] public int OperatorId;
        [Key(1)] public int Union;
        [Key(2)] public List<LinePoint> Path;
        [Key(3)] public long StartCellId;
        [Key(4)] public long EndCellId;
        [Key(5)] public int Combo;
        [Key(6)] public int MaxCombo;
    }
}
