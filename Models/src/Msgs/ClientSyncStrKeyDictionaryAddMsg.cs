/*
 * String-key form of the dictionary add messages. It carries a sync id, a property name, a string
 * Key and the value as raw bytes, at keys 0 to 3.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1164)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncStrKeyDictionaryAddMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public string Key;
        
        [MessagePack.KeyAttribute(3)]
        public byte[] ObjectBytes;
    }
}
