/*
 * Reply with an error code and the Models.Friend record produced. It is the single-friend form of
 * BatchAddFriendRspMsg's list.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1118)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddFriendRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Friend Friend;
    }
}
