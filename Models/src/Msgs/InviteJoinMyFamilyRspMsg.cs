/*
 * Reply holding only an error code for the family invitation.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1323)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct InviteJoinMyFamilyRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
