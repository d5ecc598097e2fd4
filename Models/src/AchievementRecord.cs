/*
 * Holds one player's state and progress on the achievement named by DefineName, for storage and
 * client sync. MessagePack keys 0 to 5 fix the binary layout, so renumbering them breaks data
 * already serialized. The two DateTime properties are left out of MessagePack and JSON.
 * FinishedTime is mirrored into FinishedTimestamp on each change, so the client receives the
 * finish moment as a number.
 */
using System;
using System.ComponentModel;
using MessagePack;
using PropertyChanged;
using Common;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// 玩家成就模型
    /// </summary>
    [MessagePackObject]
    public class AchievementRecord : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region hashcode与各属性

        /// <summary>
        /// Equal for every record of the same user, so it does not tell one user's achievements
        /// apart.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        /// <summary>
        /// 同步唯一标识
        /// </summary>
        [ClientSyncMember, Key(0)]
        public long SyncId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public string DefineName { get; set; }

        /// <summary>
        /// 成就状态
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public AchievementState State { get; set; }

        /// <summary>
        /// 成就进度
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int Progress { get; set; }

        /// <summary>
        /// 进度变化时间
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [JsonIgnore]
        [IgnoreMember]
        public DateTime ProgressTime { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        [SqlParameter]
        [DbSyncMember]
        public DateTime FinishedTime
        {
            get => _finishedTime;
            set
            {
                // Only a changed value recomputes the timestamp. The time is converted to UTC
                // first, so a local time and its UTC equivalent give the same FinishedTimestamp.
                if (_finishedTime != value)
                {
                    _finishedTime = value;
                    FinishedTimestamp = UnixTimestamp.FromDateTime(_finishedTime.ToUniversalTime());
                }
            }
        }
        private DateTime _finishedTime;

        [ClientSyncMember]
        [Key(5)]
        public long FinishedTimestamp { get; set; }

        #endregion

        /// <summary>
        /// Resolved through DefineManager on every read, not cached.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public AchievementDefine Define => Singleton<DefineManager>.Instance.GetDefine<AchievementDefine>(DefineName);

        /// <summary>
        /// 是否已获得
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsObtained => State == AchievementState.Finished || State == AchievementState.Taken;

        /// <summary>
        /// 初始化
        /// </summary>
        public AchievementRecord()
        {
            // A new DateTime field already equals DateTime.MinValue, so this assignment fails the
            // change check and the setter never computes a timestamp; FinishedTimestamp is
            // therefore zeroed explicitly.
            FinishedTime = DateTime.MinValue;
            FinishedTimestamp = 0;
            ProgressTime = DateTime.Now;
        }
    }
}
