using System;
using System.Collections.Generic;
using MessagePack;

namespace Models
{
    /// <summary>
    /// One player's result at the end of a fight.
    /// </summary>
    [MessagePackObject]
    public class FightResult
    {
        [Key(0)]
        public int UserId { get; set; }

        [Key(1)]
        public int Union { get; set; }

        [Key(2)]
        public int UnerasedCellsCount { get; set; }

        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }

        [Key(4)]
        public int UnionErasedCellsCount { get; set; }

        [Key(5)]
        public int PersonalMaxComboCount { get; set; }

        [Key(6)]
        public int Score { get; set; }

        [Key(7)]
        public int Ranking { get; set; }

        [Key(8)]
        public int UnionRanking { get; set; }

        [Key(9)]
        public bool Quitted { get; set; }

        [Key(10)]
        public bool IsWin { get; set; }

        [Key(11)]
        public short StarsEvaluation { get; set; }

        [Key(12)]
        public int UsingPropsTimes { get; set; }

        /// <summary>
        /// Times each prop was used, by props define name.
        /// </summary>
        [Key(13)]
        public Dictionary<string, int> UsingPropses { get; set; }

        // Key 14 is reserved: the formatter writes nil there and skips it on read.

        [Key(15)]
        public bool CompletedBattle { get; set; }

        [Key(16)]
        public TimeSpan SpentTime { get; set; }

        [Key(17)]
        public string DroppedBoxDefineName { get; set; }

        [Key(18)]
        public int PassiveCount { get; set; }

        [Key(19)]
        public int ExtraPassCoin { get; set; }

        [Key(20)]
        public List<DropResult> PveDropResults { get; set; }
    }
}
