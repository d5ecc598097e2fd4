/*
 * Remove message for a string-keyed dictionary. Like its int-key and long-key counterparts, it
 * carries both the Key and the ItemSyncId of the entry.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1165)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncStrKeyDictionaryRemoveMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public string Key;
        
        [MessagePack.KeyAttribute(3)]
        public long ItemSyncId;
    }
}
