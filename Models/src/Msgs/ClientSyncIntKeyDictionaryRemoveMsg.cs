/*
 * Remove counterpart of the int-key add message. It has the same sync id, property name and int
 * key, but a long ItemSyncId takes the place of the value bytes.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1161)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncIntKeyDictionaryRemoveMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public int Key;
        
        [MessagePack.KeyAttribute(3)]
        public long ItemSyncId;
    }
}
