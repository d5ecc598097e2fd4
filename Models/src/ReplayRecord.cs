/*
 * One MessagePack replay entry: sequence number, record type, game mode and type, plus one field
 * per payload kind, from full grid and fight context snapshots to single connections, skills, cell
 * moves, destructions and rebirths.
 */
using System.Collections.Generic;
using MessagePack;
namespace Models
{
    /// <summary>
    /// Keys are positional integers; existing keys must stay unchanged or stored replay bytes
    /// decode into the wrong fields.
    /// </summary>
    [MessagePackObject(false)]
    public struct ReplayRecord
    {
        [Key(0)] public long Sequence;
        [Key(1)] public ReplayRecordType RecordType;
        [Key(2)] public GameMode Mode;
        [Key(3)] public GameType GameType;

        [Key(4)] public SortedList<int, LineGrid> LineGrids;
        [Key(5)] public List<PVPFightContext> PVPFightContexts;
        [Key(6)] public List<PVEFightContext> PVEFightContexts;

        [Key(7)] public ConnectCellRecord ConnectLineCellRecord;
        [Key(8)] public FireSkillRecord FireSkillRecord;
        [Key(9)] public ZhaDanSkillRecord FireSkillZhaDanRecord;
        [Key(10)] public GridCellPosChangedRecord GridCellPosChangedInfo;
        [Key(11)] public GridCellDestroyedRecord GridCellDestroyedInfo;
        [Key(12)] public GridCellReBornRecord GridCellReBornInfo;
        [Key(13)] public List<LastStandModeFightContext> LastStandModeFightContexts;
    }
}
