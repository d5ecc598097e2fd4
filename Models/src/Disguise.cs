using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A disguise (role, fashion or cell face; DefineName) owned by the player (UserId), for good
    /// or until ExpiredTimestamp.
    /// </summary>
    [MessagePackObject]
    public class Disguise : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [ClientSyncMember]
        [Key(0)]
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

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public DisguiseType Type { get; set; }

        /// <summary>
        /// Unix seconds; 0 for a disguise owned for good.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public long ExpiredTimestamp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public bool ExpiredNotified { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public string Fashion { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public DisguiseDefine Define => Singleton<DefineManager>.Instance.GetDefine<DisguiseDefine>(DefineName);

        /// <summary>
        /// True for a time-limited disguise (one with an expiry time).
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsTimeliness => ExpiredTimestamp > 0;

        /// <summary>
        /// Only a time-limited disguise can expire.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsExpired => IsTimeliness && ServerTimestamp.Instance.Now > ExpiredTimestamp;

        /// <summary>
        /// Seconds left before expiry, clamped at 0 (also 0 for a disguise owned for good).
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public long RemainingTime => IsTimeliness ? Math.Max(0, ExpiredTimestamp - ServerTimestamp.Instance.Now) : 0;
    }
}
