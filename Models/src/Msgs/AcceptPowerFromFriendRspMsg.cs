/*
 * Reply to accepting power. It echoes the friend id and adds an error code and the amount of power
 * accepted, written in key order 0, 1, 2.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1348)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AcceptPowerFromFriendRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public int FriendId;
        
        [MessagePack.KeyAttribute(2)]
        public int AcceptedPower;
    }
}
