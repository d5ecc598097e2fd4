/*
 * Defines the settlement messages sent when a fight ends, one pair for fun mode and one for
 * competition mode, each serialized with MessagePack. A notify message carries the fight-wide
 * outcome (winning union, time spent, fight id, race record, map name) plus a Results list with
 * one settle-info entry per player. The two settle-info types carry the same per-player figures,
 * except that the competition one adds DivisionExp. The integer Key attributes fix each field's
 * position in the serialized array, so both ends must agree on them.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Per-player fun-mode result; keys 0–14 are in sequence, so inserting a field in the middle
    /// shifts every later position on the wire.
    /// </summary>
    [MessagePackObject(false)]
    public struct FunModeSettleInfo : IFightSettleDetails
    {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        [Key(8)]
        public bool CompletedBattle { get; set; }
        [Key(9)]
        public TimeSpan SpentTime { get; set; }
        [Key(10)]
        public bool Escaped { get; set; }
        [Key(11)]
        public bool UnerasedAllCells { get; set; }
        [Key(12)]
        public string DroppedBoxDefineName { get; set; }
        [Key(13)]
        public PersonalLineGridRace PersonalRaceRecord { get; set; }
        [Key(14)]
        public PlayerInfo PlayerInfo { get; set; }
    }

    /// <summary>
    /// Fun-mode settlement broadcast, registered under network message id 1025; Results holds one
    /// FunModeSettleInfo per player.
    /// </summary>
    [NetMessage(1025)]
    [MessagePackObject(false)]
    public struct NotifyFunModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        [Key(1)]
        public TimeSpan SpentTime { get; set; }
        [Key(2)]
        public long FightId { get; set; }
        [Key(3)]
        public LineGridRace RaceRecord { get; set; }
        [Key(4)]
        public List<FunModeSettleInfo> Results { get; set; }
        [Key(5)]
        public bool Quitted { get; set; }
        [Key(6)]
        public int TargetUserId { get; set; }
        [Key(7)]
        public string MapName { get; set; }
        [Key(8)]
        public bool BattleEnded { get; set; }
    }

    /// <summary>
    /// Competition-mode per-player result; it matches FunModeSettleInfo up to Ranking, then
    /// DivisionExp takes key 8, so every later field sits one position higher than its fun-mode
    /// counterpart.
    /// </summary>
    [MessagePackObject(false)]
    public struct CompetitionModeSettleInfo : IFightSettleDetails
    {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public int Union { get; set; }
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        [Key(5)]
        public int MaxComboCount { get; set; }
        [Key(6)]
        public int Score { get; set; }
        [Key(7)]
        public int Ranking { get; set; }
        /// <summary>
        /// Not present in fun mode, which is why CompletedBattle and the fields after it use keys
        /// one higher here.
        /// </summary>
        [Key(8)]
        public int DivisionExp { get; set; }
        [Key(9)]
        public bool CompletedBattle { get; set; }
        [Key(10)]
        public TimeSpan SpentTime { get; set; }
        [Key(11)]
        public bool Escaped { get; set; }
        [Key(12)]
        public bool UnerasedAllCells { get; set; }
        [Key(13)]
        public string DroppedBoxDefineName { get; set; }
        [Key(14)]
        public PersonalLineGridRace PersonalRaceRecord { get; set; }
        [Key(15)]
        public PlayerInfo PlayerInfo { get; set; }
    }

    /// <summary>
    /// Competition-mode settlement broadcast under message id 1026; its layout matches the fun-mode
    /// message except for the Results element type.
    /// </summary>
    [NetMessage(1026)]
    [MessagePackObject(false)]
    public struct NotifyCompetitionModeSettleMsg : INotifyFightSettleMsg
    {
        [Key(0)]
        public int WinnerUnion { get; set; }
        [Key(1)]
        public TimeSpan SpentTime { get; set; }
        [Key(2)]
        public long FightId { get; set; }
        [Key(3)]
        public LineGridRace RaceRecord { get; set; }
        [Key(4)]
        public List<CompetitionModeSettleInfo> Results { get; set; }
        [Key(5)]
        public bool Quitted { get; set; }
        [Key(6)]
        public int TargetUserId { get; set; }
        [Key(7)]
        public string MapName { get; set; }
        [Key(8)]
        public bool BattleEnded { get; set; }
    }
}
