using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A head frame (DefineName) owned by the player (UserId), for good or until ExpiredTimestamp.
    /// </summary>
    [MessagePackObject]
    public class HeadFrame : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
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

        /// <summary>
        /// Unix seconds; 0 for a head frame owned for good.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public long ExpiredTimestamp { get; set; }

        /// <summary>
        /// True for a time-limited head frame (one with an expiry time).
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsTimeliness => ExpiredTimestamp > 0;

        /// <summary>
        /// Only a time-limited head frame can expire.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsExpired => IsTimeliness && ServerTimestamp.Instance.Now > ExpiredTimestamp;
    }
}
