/*
 * Holds one player's state in a PVP fight as a property bag. Every setter compares the new value
 * with the stored one and raises PropertyChanged only when they differ, so listeners get one event
 * per real change. Fifteen properties carry MessagePack keys 0 to 14 and are serialized by
 * position. Nine of them also carry ClientSyncMember. The five marked IgnoreMember (the three
 * deadlines and two cell counters) are never serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using MessagePack;
using Models.Interface;

namespace Models
{
    /// <summary>
    /// PVP 战斗，上下文（同步多人对战状态）
    /// </summary>
    [MessagePackObject()]
    // Its setters raise PropertyChanged themselves, so the weaver leaves it alone.
    [PropertyChanged.DoNotNotify]
    public class PVPFightContext : IPvpFightContext, IFightContext, IClientSyncObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are written only through their property setters, so every change passes
        /// the equality check and the notification; assigning a field directly would skip
        /// PropertyChanged.
        /// </summary>
        private long syncId;
        private int userId;
        private int union;
        private int maxComboCount;
        private int comboCount;
        private LongKeySyncDictionary<PropsSkillStatus> propsSkillsStatus;
        private double silenceDurationMs;
        private string nickname;
        private string headIcon;
        private Sex sex;
        private int score;
        private int divisionExp;
        private bool completedBattle;
        private bool battleEnded;
        private string headFrame;
        /// <summary>
        /// The three DateTime deadlines hold DateTime.MinValue until assigned. Because they are not
        /// serialized, a deserialized instance also starts with that value.
        /// </summary>
        private DateTime comboDeadline;
        private int erasedCellsCount;
        private DateTime silenceDeadline;
        private DateTime invincibleDeadline;
        private int invalidCellMaxCountBeforeEscape;

        /// <summary>
        /// Raised synchronously on the setter's thread after the field is updated, so a handler
        /// that reads the property already sees the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// MessagePack keys fix each member's position in the serialized layout. Renumbering or
        /// reusing a key breaks reading data written with the old numbering, so a new member needs
        /// an unused key (15 onward).
        /// </summary>
        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(0)]
        public long SyncId
        {
            get { return syncId; }
            set
            {
                // Every setter follows this pattern: an equal value returns early, so assigning 5
                // to a SyncId that is already 5 raises no event.
                if (syncId == value) return;
                syncId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SyncId)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(1)]
        public int UserId
        {
            get { return userId; }
            set
            {
                if (userId == value) return;
                userId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UserId)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(2)]
        public int Union
        {
            get { return union; }
            set
            {
                if (union == value) return;
                union = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Union)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(3)]
        public int MaxComboCount
        {
            get { return maxComboCount; }
            set
            {
                if (maxComboCount == value) return;
                maxComboCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MaxComboCount)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(4)]
        public int ComboCount
        {
            get { return comboCount; }
            set
            {
                if (comboCount == value) return;
                comboCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ComboCount)));
            }
        }

        /// <summary>
        /// The only member synced as SyncMemberType.LongKeyDictionary; every other ClientSyncMember
        /// here uses Simple.
        /// </summary>
        [ClientSyncMember(SyncMemberType.LongKeyDictionary, 0)]
        [Key(5)]
        public LongKeySyncDictionary<PropsSkillStatus> PropsSkillsStatus
        {
            get { return propsSkillsStatus; }
            set
            {
                // The static object.Equals compares references unless the dictionary type
                // overrides Equals. Replacing the dictionary with another instance raises the
                // event even if the contents match, while mutating the current instance raises
                // nothing here. Two nulls count as equal.
                if (Equals(propsSkillsStatus, value)) return;
                propsSkillsStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PropsSkillsStatus)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(6)]
        public double SilenceDurationMs
        {
            get { return silenceDurationMs; }
            set
            {
                // Comparing doubles with == means NaN never equals itself, so assigning NaN again
                // raises the event every time; 0.0 and -0.0 compare equal, so switching between
                // them raises nothing.
                if (silenceDurationMs == value) return;
                silenceDurationMs = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SilenceDurationMs)));
            }
        }

        [Key(7)]
        public string Nickname
        {
            get { return nickname; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" raises the
                // event; two nulls count as equal.
                if (string.Equals(nickname, value, StringComparison.Ordinal)) return;
                nickname = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Nickname)));
            }
        }

        [Key(8)]
        public string HeadIcon
        {
            get { return headIcon; }
            set
            {
                if (string.Equals(headIcon, value, StringComparison.Ordinal)) return;
                headIcon = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeadIcon)));
            }
        }

        [Key(9)]
        public Sex Sex
        {
            get { return sex; }
            set
            {
                if (sex == value) return;
                sex = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Sex)));
            }
        }

        [Key(10)]
        public int Score
        {
            get { return score; }
            set
            {
                if (score == value) return;
                score = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Score)));
            }
        }

        [Key(11)]
        public int DivisionExp
        {
            get { return divisionExp; }
            set
            {
                if (divisionExp == value) return;
                divisionExp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DivisionExp)));
            }
        }

        /// <summary>
        /// CompletedBattle and BattleEnded are separate flags; nothing in this class keeps them
        /// consistent, so either can be set without the other.
        /// </summary>
        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(12)]
        public bool CompletedBattle
        {
            get { return completedBattle; }
            set
            {
                if (completedBattle == value) return;
                completedBattle = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CompletedBattle)));
            }
        }

        [ClientSyncMember(SyncMemberType.Simple, 0)]
        [Key(13)]
        public bool BattleEnded
        {
            get { return battleEnded; }
            set
            {
                if (battleEnded == value) return;
                battleEnded = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BattleEnded)));
            }
        }

        [Key(14)]
        public string HeadFrame
        {
            get { return headFrame; }
            set
            {
                if (string.Equals(headFrame, value, StringComparison.Ordinal)) return;
                headFrame = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeadFrame)));
            }
        }

        /// <summary>
        /// From here down, IgnoreMember keeps members out of serialization, so their values exist
        /// only in the process that sets them; a deserialized copy holds DateTime.MinValue or 0.
        /// </summary>
        [IgnoreMember]
        public DateTime ComboDeadline
        {
            get { return comboDeadline; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so assigning the same
                // clock reading as Utc after Local raises no event.
                if (DateTime.Equals(comboDeadline, value)) return;
                comboDeadline = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ComboDeadline)));
            }
        }

        [IgnoreMember]
        public int ErasedCellsCount
        {
            get { return erasedCellsCount; }
            set
            {
                if (erasedCellsCount == value) return;
                erasedCellsCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ErasedCellsCount)));
            }
        }

        [IgnoreMember]
        public DateTime SilenceDeadline
        {
            get { return silenceDeadline; }
            set
            {
                if (DateTime.Equals(silenceDeadline, value)) return;
                silenceDeadline = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SilenceDeadline)));
            }
        }

        [IgnoreMember]
        public DateTime InvincibleDeadline
        {
            get { return invincibleDeadline; }
            set
            {
                if (DateTime.Equals(invincibleDeadline, value)) return;
                invincibleDeadline = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(InvincibleDeadline)));
            }
        }

        /// <summary>
        /// An int like ErasedCellsCount, also kept out of serialization; a zero assignment on a
        /// fresh instance raises nothing, because the field already defaults to 0.
        /// </summary>
        [IgnoreMember]
        public int InvalidCellMaxCountBeforeEscape
        {
            get { return invalidCellMaxCountBeforeEscape; }
            set
            {
                if (invalidCellMaxCountBeforeEscape == value) return;
                invalidCellMaxCountBeforeEscape = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(InvalidCellMaxCountBeforeEscape)));
            }
        }

        public void Injure(int damage)
        {
        }

        /// <summary>
        /// Protected, so a subclass can raise the event for its own members the same way.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate to a local first means a handler that unsubscribes between the
            // null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
    }
}
