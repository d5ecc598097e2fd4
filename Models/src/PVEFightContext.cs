using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Models.Interface;

namespace Models
{
    /// <summary>
    /// PVE 战斗，上下文（同步单人闯关状态）: the player's state in a PVE fight (score, HP, skills,
    /// level targets and the bomb earned by score). PropertyChanged is raised by the weaver for
    /// every property, once per change.
    /// </summary>
    [MessagePackObject()]
    public class PVEFightContext : IFightContext, IClientSyncObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [ClientSyncMember]
        [Key(2)]
        public int Union { get; set; }

        [ClientSyncMember]
        [Key(3)]
        public int MaxComboCount { get; set; }

        [ClientSyncMember]
        [Key(4)]
        public int ComboCount { get; set; }

        /// <summary>
        /// Props skills of the player in this fight, by their SyncId.
        /// </summary>
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(5)]
        public LongKeySyncDictionary<PropsSkillStatus> PropsSkillsStatus { get; set; }

        [ClientSyncMember]
        [Key(6)]
        public double SilenceDurationMs { get; set; }

        [ClientSyncMember]
        [Key(7)]
        public int Score { get; set; }

        [ClientSyncMember]
        [Key(8)]
        public int MaxHP { get; set; }

        [ClientSyncMember]
        [Key(9)]
        public int HP { get; set; }

        [ClientSyncMember]
        [Key(10)]
        public bool CompletedBattle { get; set; }

        [ClientSyncMember]
        [Key(11)]
        public bool BattleEnded { get; set; }

        /// <summary>
        /// Progress of each target of the level.
        /// </summary>
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(12)]
        public StrKeySyncDictionary<PveTargetCompletion> TargetCellsCompleteCount { get; set; }

        /// <summary>
        /// The bomb is earned by score: the step being filled runs from LastBombScoreThreshold to
        /// NextBombScoreThreshold, and the server sets CanUseBomb.
        /// </summary>
        [ClientSyncMember]
        [Key(13)]
        public bool CanUseBomb { get; set; }

        [ClientSyncMember]
        [Key(14)]
        public int LastBombScoreThreshold { get; set; }

        [ClientSyncMember]
        [Key(15)]
        public int NextBombScoreThreshold { get; set; }

        [ClientSyncMember]
        [Key(16)]
        public bool UseZhaDanJiaSu { get; set; }

        /// <summary>
        /// The members below are local to the client and never serialized.
        /// </summary>
        [IgnoreMember]
        public int ErasedCellsCount { get; set; }

        [IgnoreMember]
        public DateTime ComboDeadline { get; set; }

        [IgnoreMember]
        public DateTime SilenceDeadline { get; set; }

        [IgnoreMember]
        public DateTime InvincibleDeadline { get; set; }

        /// <summary>
        /// HP is synced by the server, which applies the damage; the client does nothing here,
        /// as in PVPFightContext.
        /// </summary>
        public void Injure(int damage)
        {
        }
    }
}
