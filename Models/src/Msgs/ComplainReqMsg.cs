/*
 * Complaint request naming a target user id, a Models.ComplainReason and a free-text remark. The
 * reply echoes the target and the reason but not the remark.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1151)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ComplainReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int TargetId;
        
        [MessagePack.KeyAttribute(1)]
        public Models.ComplainReason Reason;
        
        [MessagePack.KeyAttribute(2)]
        public string Remark;
    }
}
