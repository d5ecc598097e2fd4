/*
 * Records one hint of a given type for a user. It is synced to both the database and clients, and
 * its MessagePack keys 0 to 2 fix the wire layout.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class Hint : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the user id as the database sync hash, so all hints of one user share it. It is
        /// left out of both JSON and MessagePack.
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
        public HintType Type { get; set; }
    }
}
