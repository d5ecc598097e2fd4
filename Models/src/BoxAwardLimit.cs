/*
 * Counts how many times a player has claimed the box named by DefineName, with every member except
 * SyncId marked for both database and client sync. SyncId is marked for client sync only and is
 * serialized at MessagePack key 0.
 */
using System.ComponentModel;
using MessagePack;
using PropertyChanged;
using Common;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// 玩家领取宝箱次数模型
    /// </summary>
    [MessagePackObject]
    public class BoxAwardLimit : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region hashcode与各属性

        /// <summary>
        /// Equal for every limit record of the same user.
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
        public string DefineName { get; set; }

        /// <summary>
        /// 宝物领取次数
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public int Count { get; set; }

        #endregion
    }
}
