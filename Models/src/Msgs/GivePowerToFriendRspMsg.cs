/*
 * Reply to giving power. It echoes the friend id and adds an error code and the amount of power
 * given, the mirror of AcceptPowerFromFriendRspMsg.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1346)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GivePowerToFriendRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public int FriendId;
        
        [MessagePack.KeyAttribute(2)]
        public int GivenPower;
    }
}
