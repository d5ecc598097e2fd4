/*
 * Request naming, by int id, the friend to give power to.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1345)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GivePowerToFriendReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int FriendId;
    }
}
