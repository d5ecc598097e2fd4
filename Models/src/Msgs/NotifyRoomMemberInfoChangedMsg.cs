/*
 * Notification of a room member's changed details: the user's id and a full PlayerInfo.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRoomMemberInfoChanged)]
    [MessagePackObject()]
    public struct NotifyRoomMemberInfoChangedMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public PlayerInfo Info;
    }
}
