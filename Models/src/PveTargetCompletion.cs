/*
 * Holds a target's progress for the client only. Every member is a ClientSyncMember with a
 * MessagePack key from 0 to 6, and there is no DbHashCode or database member as in the synced
 * records. Changing a key number changes the serialized layout.
 */
using System.ComponentModel;
using Common;
using MessagePack;

namespace Models
{
    /// <summary>
    /// Progress of one PVE level target in a fight: Count of TargetCount cells (or cards) collected.
    /// </summary>
    [MessagePackObject]
    public class PveTargetCompletion : INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [ClientSyncMember]
        [Key(2)]
        public int Count { get; set; }

        [ClientSyncMember]
        [Key(3)]
        public string CellDefineName { get; set; }

        [ClientSyncMember]
        [Key(4)]
        public string CardDefineName { get; set; }

        [ClientSyncMember]
        [Key(5)]
        public int TargetCount { get; set; }

        [ClientSyncMember]
        [Key(6)]
        public PveLevelCollectType CollectType { get; set; }
    }
}
