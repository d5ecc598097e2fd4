/*
 * Reply giving an error code and a List of Models.Friend. It is the batch form of
 * AddFriendRspMsg's single Friend field.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1243)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchAddFriendRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<Models.Friend> Friends;
    }
}
