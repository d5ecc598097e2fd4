/*
 * Request pairing a platform id with a raw request string. It is like AddPayOrderReqMsg but has no
 * define name.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1341)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ConfirmPayOrderReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int PlatformId;
        
        [MessagePack.KeyAttribute(1)]
        public string RawRequest;
    }
}
