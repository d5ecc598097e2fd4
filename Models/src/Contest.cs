/*
 * Holds one contest's state for client sync; State and PlayerCount are the ClientSyncMember
 * fields, and the definition is looked up again from DefineName on every read.
 */
using PropertyChanged;
using Common;
using Newtonsoft.Json;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    [AddINotifyPropertyChangedInterface]
    public class Contest : IClientSyncObject
    {
        // The weaver raises it from every property setter.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        /// <summary>
        /// Ignored by both JSON and MessagePack, so it is never sent or stored; unlike the other
        /// models, this class is not a database sync object.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int UserId { get; set; }

        /// <summary>
        /// Keys 1, 2 and 5 are serialized but not marked ClientSyncMember, unlike State and
        /// PlayerCount.
        /// </summary>
        [Key(1)]
        public long Id { get; set; }

        [Key(2)]
        public string DefineName { get; set; }

        [ClientSyncMember]
        [Key(3)]
        public ContestState State { get; set; }

        [ClientSyncMember]
        [Key(4)]
        public int PlayerCount { get; set; }

        [Key(5)]
        public int TotalPlayerCount { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public ContestDefine Define => Singleton<DefineManager>.Instance.GetDefine<ContestDefine>(DefineName);

        /// <summary>
        /// For example, a MaxRegisterCount of 32 with a PlayerCount of 30 gives 2.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int RemainingPlayerCount => Define.MaxRegisterCount - PlayerCount;
    }
}
