/*
 * Holds one player's record for one PVE level, with MessagePack keys and sync attributes for the
 * client and the database. Player keeps these records in PVELevelRecords by level name.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// The best star count the player (UserId) reached on the PVE level LevelName.
    /// </summary>
    [MessagePackObject]
    public class PVELevelRecord : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DbHashCode is just UserId, so every record of one player gives the same value.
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
        public string LevelName { get; set; }

        /// <summary>
        /// Player.PassedPVELevelCount counts the level as passed only when Star is above 0.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public int Star { get; set; }
    }
}
