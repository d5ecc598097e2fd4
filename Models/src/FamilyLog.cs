using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// One line of a family's log.
    /// </summary>
    [MessagePackObject]
    public class FamilyLog : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The row belongs to the family, so it is hashed by FamilyId.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => FamilyId.GetHashCode();

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        /// <summary>
        /// A log belongs to no player: this is neither stored nor serialized, as in Contest.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int UserId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public long FamilyId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public long LogId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string Content { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public long Timestamp { get; set; }
    }
}
