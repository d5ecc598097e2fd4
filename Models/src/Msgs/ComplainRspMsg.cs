/*
 * Reply with an error code that echoes the target id and reason of the complaint, so the reply can
 * be matched to its request.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1152)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ComplainRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public int TargetId;
        
        [MessagePack.KeyAttribute(2)]
        public Models.ComplainReason Reason;
    }
}
