/*
 * Pairs a user with one chapter element define name. It has the same per-user DbHashCode and
 * MessagePack key layout as the other chapter models.
 */
using PropertyChanged;
using Common;
using Newtonsoft.Json;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    [AddINotifyPropertyChangedInterface]
    public class ChapterElement : IDbSyncObject, IClientSyncObject
    {
        // The weaver raises it from every property setter.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        /// <summary>
        /// Equal to UserId, so all of one user's elements share this value; it is left out of both
        /// JSON and MessagePack.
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

        [JsonIgnore]
        [IgnoreMember]
        public ChapterElementDefine Define => Singleton<DefineManager>.Instance.GetDefine<ChapterElementDefine>(DefineName);
    }
}
