/*
 * Pairs a user id with a target id. The pair is synced to the database and to clients, with
 * MessagePack keys 0 to 2 fixing the layout.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class LikeLimit : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hashes on UserId alone, so every record of one user shares a DbHashCode, whatever its
        /// target. It is excluded from JSON and MessagePack.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode
        {
            get
            {
                return UserId;
            }
        }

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
        public int TargetId { get; set; }
    }
}
