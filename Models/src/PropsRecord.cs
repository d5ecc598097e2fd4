/*
 * Carries one props stack in three forms: members marked SqlParameter and DbSyncMember go to the
 * database, members marked ClientSyncMember go to the client, and the Key numbers fix their
 * MessagePack layout. DbHashCode and Define are computed and left out of both JSON and
 * MessagePack.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A stack of props (DefineName) owned by the player (UserId).
    /// </summary>
    [MessagePackObject]
    public class PropsRecord : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Records of one player all give that player's UserId here.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        /// <summary>
        /// SyncId goes to the client only; it is neither a SQL parameter nor a database-synced
        /// member.
        /// </summary>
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
        public long Id { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string DefineName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int Count { get; set; }

        /// <summary>
        /// Unix seconds; 0 for props that do not expire.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public long ExpiredTimestamp { get; set; }

        /// <summary>
        /// The define is looked up by DefineName on every read, so nothing is cached in the record.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public PropsDefine Define => Singleton<DefineManager>.Instance.GetDefine<PropsDefine>(DefineName);
    }
}
