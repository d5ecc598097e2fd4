/*
 * Hero record keyed by user, serialized by MessagePack in key order, synced to database and
 * client, with its static definition looked up by name.
 */
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    public class Hero: IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns UserId directly, so heroes sharing a user share this value.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        /// <summary>
        /// Key 0 fixes the MessagePack position; changing key numbers breaks existing serialized
        /// data.
        /// </summary>
        [KeyAttribute(0)]
        [ClientSyncMember(SyncMemberType.Simple)]
        public long SyncId { set; get; }

        //玩家Id
        [KeyAttribute(1)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public int UserId { set; get; }

        //定义名字，可以根据定义读取相关数据
        [KeyAttribute(2)]
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        public string DefineName { set; get; }

        /// <summary>
        /// Resolved on every read from DefineName and never serialized, so only the name is stored.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public HeroDefine Define => Singleton<DefineManager>.Instance.GetDefine<HeroDefine>(DefineName);
    }
}
