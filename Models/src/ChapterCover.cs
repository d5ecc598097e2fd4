/*
 * Records a user's state and progress on one chapter cover define. It is serialized with
 * MessagePack by integer keys and raises change notifications through the PropertyChanged weaver.
 */
using PropertyChanged;
using Common;
using Newtonsoft.Json;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    [AddINotifyPropertyChangedInterface]
    public class ChapterCover : IDbSyncObject, IClientSyncObject
    {
        // The weaver raises it from every property setter.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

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
        public ChapterCoverState State { get; set; }

        [DbSyncMember]
        [SqlParameter]
        [ClientSyncMember]
        [Key(4)]
        public int Progress { get; set; }

        /// <summary>
        /// Unlike Progress and State, it carries no DbSyncMember or SqlParameter attribute; it is
        /// only marked ClientSyncMember and serialized at key 5.
        /// </summary>
        [ClientSyncMember]
        [Key(5)]
        public int MaxProgress { get; set; }

        /// <summary>
        /// Resolved from DefineManager by DefineName on each access.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public ChapterCoverDefine Define => Singleton<DefineManager>.Instance.GetDefine<ChapterCoverDefine>(DefineName);
    }
}
