using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// An invitation of the player (UserId) into the family FamilyId, held by the invited player.
    /// </summary>
    [MessagePackObject]
    public class FamilyJoinInvite : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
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
        public long FamilyId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string FamilyName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int OwnerId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public string OwnerNickName { get; set; }

        /// <summary>
        /// The family's VIP expiry, in Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public long VipExpiredTimestamp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(7)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Whether the inviting family is VIP now, compared with the server clock.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsValidVip => VipExpiredTimestamp > ServerTimestamp.Instance.Now;
    }
}
