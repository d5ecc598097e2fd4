/*
 * Request carrying an int array of user ids, so several friends can be added in one message.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1156)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchAddFriendReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int[] FriendIds;
    }
}
