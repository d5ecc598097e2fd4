/*
 * Notification carrying two strings, a category and a content body. It has no error code and no
 * ids.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1050)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GMNotifyMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string Category;
        
        [MessagePack.KeyAttribute(1)]
        public string Content;
    }
}
