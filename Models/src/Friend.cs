/*
 * Holds one friend list entry as a MessagePack record with ten keyed members, 0 through 9, with
 * the other player's PlayerInfo nested at Key 9.
 */
using System;
using System.ComponentModel;
using MessagePack;

namespace Models
{
    /// <summary>
    /// One entry of the player's friend list: the relation to FriendId and that player's profile.
    /// </summary>
    [MessagePackObject]
    public class Friend : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike the family, goods and power records, this record has no SyncId or DbHashCode, and
        /// no member carries a database or client sync mark.
        /// </summary>
        [Key(0)]
        public int UserId { get; set; }

        [Key(1)]
        public int FriendId { get; set; }

        [Key(2)]
        public FriendState State { get; set; }

        [Key(3)]
        public string Remark { get; set; }

        [Key(4)]
        public DateTime AddTime { get; set; }

        [Key(5)]
        public FriendRelation Relation { get; set; }

        [Key(6)]
        public FriendRelation PendingRelation { get; set; }

        [Key(7)]
        public FriendRelationState RelationState { get; set; }

        [Key(8)]
        public int Intimacy { get; set; }

        [Key(9)]
        public PlayerInfo Info { get; set; }
    }
}
