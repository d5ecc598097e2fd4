/*
 * Remove message for a list. It names the element by its long ItemSyncId rather than by its
 * position, together with the owning sync id and property name.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1167)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ClientSyncListRemoveMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SyncId;
        
        [MessagePack.KeyAttribute(1)]
        public string PropertyName;
        
        [MessagePack.KeyAttribute(2)]
        public long ItemSyncId;
    }
}
