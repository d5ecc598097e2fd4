/*
 * Records the power exchanged between the player and one friend as a stored, client-synced row
 * with three integer counters.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// Power given to and received from one friend (FriendId) by the player (UserId).
    /// </summary>
    [MessagePackObject]
    public class FriendPowerRecord : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hashed by the owning player's id itself, so every one of a player's records shares a
        /// DbHashCode whatever its FriendId.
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

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public int FriendId { get; set; }

        /// <summary>
        /// The three counters are plain ints and nothing here checks their range; keeping them
        /// consistent is left to the code that updates them.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public int GivenPower { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int AcceptablePower { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public int AcceptedPower { get; set; }
    }
}
