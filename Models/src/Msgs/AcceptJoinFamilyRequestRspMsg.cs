/*
 * Reply to accepting a family join request. It holds an error code and a member id, which
 * MessagePack writes under integer keys 0 and 1.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1308)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AcceptJoinFamilyRequestRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public int MemberId;
    }
}
