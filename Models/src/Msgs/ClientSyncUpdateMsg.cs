/*
 * Property update message. It carries a sync id, a property name, the new value and an index, at
 * keys 0 to 3.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1159)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncUpdateMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        /// <summary>
        /// Value is typed as object, so its concrete shape is set by whatever value is assigned at
        /// run time, not by this struct.
        /// </summary>
        [MessagePack.KeyAttribute(2)]
        public object Value;
        
        /// <summary>
        /// 如果是List则需要指定索引
        /// </summary>
        [MessagePack.KeyAttribute(3)]
        public int Index;
    }
}
