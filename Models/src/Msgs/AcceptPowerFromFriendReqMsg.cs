/*
 * Request that carries one friend id at MessagePack key 0, sent to accept power from that friend.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1347)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AcceptPowerFromFriendReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int FriendId;
    }
}
