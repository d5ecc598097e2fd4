/*
 * Reply holding only an error code for confirming the order; no order data comes back.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1342)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ConfirmPayOrderRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
