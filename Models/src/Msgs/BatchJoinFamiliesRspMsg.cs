/*
 * Reply holding only an error code for the whole batch join; no outcome per family comes back.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1304)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchJoinFamiliesRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
