/*
 * Represents one entry in a player's block list, stored in table block with UserId and BlockId as
 * the key pair. Only those two properties are marked for database sync. Info, the blocked player's
 * summary, is carried only in the MessagePack payload at key 2.
 */
using System.ComponentModel;
using MessagePack;
using Common;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    [DbSyncObject(Table = "block", Keys = "UserId,BlockId", Where = "UserId = @UserId and BlockId = @BlockId")]
    public class Block : IDbSyncObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region hashcode与各属性

        /// <summary>
        /// Shared by all block entries of one user.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        /// <summary>
        /// 玩家ID
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [Key(0)]
        public int UserId { get; set; }

        /// <summary>
        /// 黑名单玩家UserId
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [Key(1)]
        public int BlockId { get; set; }

        /// <summary>
        /// 黑名单玩家摘要
        /// </summary>
        [Key(2)]
        public PlayerInfo Info { get; set; }

        #endregion
    }
}
