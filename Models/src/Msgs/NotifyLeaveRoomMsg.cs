/*
 * Reports a user leaving a room, with the owner's id and a flag for being kicked out.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyLeaveRoom)]
    [MessagePackObject()]
    public struct NotifyLeaveRoomMsg
    {
        [Key(0)]
        public int UserId;

        [Key(1)]
        public int OwnerUserId;

        [Key(2)]
        public bool Kickedout;
    }
}
