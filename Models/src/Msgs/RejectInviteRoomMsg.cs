/*
 * Request rejecting a room invite, naming RejectedUserId and the room by its long id. The reply
 * carries only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RejectInviteRoom)]
    [MessagePackObject()]
    public struct RejectInviteRoomReqMsg
    {
        [Key(0)]
        public int RejectedUserId;

        [Key(1)]
        public long RoomId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RejectInviteRoom)]
    [MessagePackObject()]
    public struct RejectInviteRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
