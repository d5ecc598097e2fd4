using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A family and what it holds (members, join requests, log). The player's own family is
    /// registered with client sync, so its members and the entries of its collections are kept
    /// up to date by the server.
    /// </summary>
    [MessagePackObject]
    public class Family : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => FamilyId.GetHashCode();

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        /// <summary>
        /// A family belongs to its owner.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int UserId => OwnerId;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public long FamilyId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public int OwnerId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string Name { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int MemberCount { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public int Vitality { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public long CreateTimestamp { get; set; }

        /// <summary>
        /// Unix seconds; 0 when the family never had VIP.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(7)]
        public long VipExpiredTimestamp { get; set; }

        /// <summary>
        /// Members by UserId.
        /// </summary>
        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(8)]
        public IntKeySyncDictionary<FamilyMember> FamilyMembers { get; set; }

        /// <summary>
        /// Join requests by the requesting UserId.
        /// </summary>
        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(9)]
        public IntKeySyncDictionary<FamilyJoinRequest> FamilyJoinRequests { get; set; }

        /// <summary>
        /// Log lines by LogId.
        /// </summary>
        [DbSyncMember(SyncMemberType.LongKeyDictionary)]
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(10)]
        public LongKeySyncDictionary<FamilyLog> FamilyLogs { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(11)]
        public bool VipExpiredNotified { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(12)]
        public int VipDailyUpGrowth { get; set; }

        /// <summary>
        /// Whether the family is VIP now, compared with the server clock.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsValidVip => VipExpiredTimestamp > ServerTimestamp.Instance.Now;

        /// <summary>
        /// Time left before the family VIP expires, clamped at zero.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public TimeSpan TimeBeforeVipExpiration => TimeSpan.FromSeconds(Math.Max(0, VipExpiredTimestamp - ServerTimestamp.Instance.Now));

        public Family()
        {
            FamilyMembers = new IntKeySyncDictionary<FamilyMember>();
            FamilyJoinRequests = new IntKeySyncDictionary<FamilyJoinRequest>();
            FamilyLogs = new LongKeySyncDictionary<FamilyLog>();
        }
    }
}
