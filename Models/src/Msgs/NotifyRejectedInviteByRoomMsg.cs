/*
 * Notification of a rejected room invite; all its details sit in one RoomRejectInviteInfo value.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRejectedInviteByRoom)]
    [MessagePackObject()]
    public struct NotifyRejectedInviteByRoomMsg
    {
        [Key(0)]
        public RoomRejectInviteInfo Info;
    }
}
