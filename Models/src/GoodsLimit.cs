/*
 * Keeps a per-player purchase counter for one goods define, as a row stored in the database and
 * synced to the client.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// How many times the player (UserId) has bought the goods named DefineName.
    /// </summary>
    [MessagePackObject]
    public class GoodsLimit : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hashed by player id, so a player's limits for different goods share one DbHashCode.
        /// </summary>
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

        /// <summary>
        /// The goods are identified by their define name, not by a numeric id.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public string DefineName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public int BuyTimes { get; set; }
    }
}
