/*
 * Has the same four fields as the int-key dictionary add message, except that Key is a long. The
 * value still travels as serialized bytes at key 3.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1162)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncLongKeyDictionaryAddMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public long Key;
        
        [MessagePack.KeyAttribute(3)]
        public byte[] ObjectBytes;
    }
}
