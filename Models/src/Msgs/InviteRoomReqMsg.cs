/*
 * Request inviting a user, by int id, into a room slot given by a union number and an index, all
 * three being ints.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1097)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct InviteRoomReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int InvitedUserId;
        
        [MessagePack.KeyAttribute(1)]
        public int Union;
        
        [MessagePack.KeyAttribute(2)]
        public int Index;
    }
}
