/*
 * Request naming, by int id, the user to invite into the sender's family.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1322)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct InviteJoinMyFamilyReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int InvitedUserId;
    }
}
