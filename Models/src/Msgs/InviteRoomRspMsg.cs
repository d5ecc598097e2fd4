/*
 * Reply holding only an error code for the room invitation.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1098)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct InviteRoomRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
    }
}
