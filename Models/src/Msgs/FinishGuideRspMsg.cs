/*
 * Reply holding only an error code for finishing the guide; it carries no other state.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1364)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FinishGuideRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
