/*
 * Holds a per-user count for one define name. It is serialized with MessagePack by integer keys
 * and raises change notifications through the PropertyChanged weaver.
 */
using PropertyChanged;
using Common;
using Newtonsoft.Json;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    [AddINotifyPropertyChangedInterface]
    public class BoxLimit : IDbSyncObject
    {
        // The weaver raises it from every property setter.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        /// <summary>
        /// Every record of the same user yields the same value, since it is just UserId; it is left
        /// out of both JSON and MessagePack.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode { get => UserId; }

        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        [Key(2)]
        public string DefineName { get; set; }

        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        [Key(3)]
        public int Count { get; set; }
    }
}
