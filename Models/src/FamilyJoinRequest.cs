/*
 * Describes one player's pending request to join a family as a record that is both stored and sent
 * to the client. Members marked SqlParameter and DbSyncMember form the stored row, and members
 * marked ClientSyncMember form the synced copy. The MessagePack Key numbers fix each member's
 * position in the serialized array, so renumbering them changes the layout that peers decode.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A player's (UserId) request to join the family FamilyId, held by the family.
    /// </summary>
    [MessagePackObject]
    public class FamilyJoinRequest : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The row belongs to the family, so it is hashed by FamilyId.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => FamilyId.GetHashCode();

        /// <summary>
        /// SyncId carries only the client sync mark, so it travels to the client but is not among
        /// the stored columns.
        /// </summary>
        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public long FamilyId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public int UserId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string NickName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public string HeadIcon { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public string HeadFrame { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public Sex Sex { get; set; }

        /// <summary>
        /// The keys run 0 to 7 with no gaps.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(7)]
        public long Timestamp { get; set; }
    }
}
