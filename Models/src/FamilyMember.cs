/*
 * Describes one family member as a record split between storage and client sync. FamilyId, UserId
 * and Identity carry the database marks. The profile and presence fields from Key 4 onward are
 * marked only for the client.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// A member (UserId) of the family FamilyId, with the profile fields the family views show.
    /// </summary>
    [MessagePackObject]
    public class FamilyMember : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The row belongs to the family, so it is hashed by FamilyId.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => FamilyId.GetHashCode();

        /// <summary>
        /// As in the other synced records, SyncId is sent to the client but carries no database
        /// mark.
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
        public FamilyIdentity Identity { get; set; }

        /// <summary>
        /// From here down, no field has a SqlParameter or DbSyncMember mark, so none of them is
        /// part of the stored row; their values come from whatever fills them before a client sync.
        /// </summary>
        [ClientSyncMember]
        [Key(4)]
        public string NickName { get; set; }

        [ClientSyncMember]
        [Key(5)]
        public string HeadIcon { get; set; }

        [ClientSyncMember]
        [Key(6)]
        public string HeadFrame { get; set; }

        [ClientSyncMember]
        [Key(7)]
        public Sex Sex { get; set; }

        [ClientSyncMember]
        [Key(8)]
        public string Fashion { get; set; }

        /// <summary>
        /// This is a float rather than a whole number of days, so a fraction of a day can be held.
        /// </summary>
        [ClientSyncMember]
        [Key(9)]
        public float DaysAgoLogin { get; set; }

        [ClientSyncMember]
        [Key(10)]
        public bool IsOnline { get; set; }
    }
}
