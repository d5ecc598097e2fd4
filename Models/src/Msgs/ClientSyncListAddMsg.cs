/*
 * Add message for a list. It carries a sync id, a property name and the new element as raw bytes;
 * unlike the dictionary variants, it has no key.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1166)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncListAddMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public byte[] ObjectBytes;
    }
}
