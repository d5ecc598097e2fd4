/*
 * Add message for an int-keyed dictionary. It carries a sync id, a property name, the int key and
 * the value, which stays as raw serialized bytes rather than a typed object.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1160)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncIntKeyDictionaryAddMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public int Key;
        
        [MessagePack.KeyAttribute(3)]
        public byte[] ObjectBytes;
    }
}
