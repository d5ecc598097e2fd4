using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A props skill held by a player (UserId) in a fight: how often it was fired, how often it may
    /// be, and its remaining time.
    /// </summary>
    [MessagePackObject]
    public class PropsSkillStatus : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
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
        public int FiredCount { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int MaxCanFireCount { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public int RemainMilliseconds { get; set; }

        /// <summary>
        /// The id of the skill entity: the same as SyncId, the key the fight's skill lists and the
        /// fire messages (SkillEntityId) use.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public long EntityId => SyncId;
    }
}
