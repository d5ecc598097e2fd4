/*
 * Marks the room member identified by UserId as ready; it carries no other data.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyMakeRoomMemberReady)]
    [MessagePackObject()]
    public struct NotifyMakeRoomMemberReadyMsg
    {
        [Key(0)]
        public int UserId;
    }
}
