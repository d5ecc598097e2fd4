/*
 * Per-participant fight state synced to clients and observable through INotifyPropertyChanged:
 * union, score, erased cells, combo counts and deadline, silence and invincibility timing, props
 * skill statuses and battle flags.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using Common;
using MessagePack;

namespace Models.Interface
{
    public interface IFightContext : IClientSyncObject, INotifyPropertyChanged
    {
        int Union { get; }
        int Score { get; set; }

        int ErasedCellsCount { get; set; }
        DateTime ComboDeadline { get; set; }
        int ComboCount { get; set; }
        int MaxComboCount { get; set; }

        double SilenceDurationMs { get; set; }

        DateTime SilenceDeadline { get; set; }

        DateTime InvincibleDeadline { get; set; }
        LongKeySyncDictionary<PropsSkillStatus> PropsSkillsStatus { get; set; }
        
        bool CompletedBattle { get; set; }

        bool BattleEnded { get; set; }
        /// <summary>
        /// Injure is the only method here; every other member is state.
        /// </summary>
        void Injure(int damage);

    }
}
