/*
 * Marks the room member identified by UserId as not ready; it carries nothing else.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyMakeRoomMemberNotReady)]
    [MessagePackObject()]
    public struct NotifyMakeRoomMemberNotReadyMsg
    {
        [Key(0)]
        public int UserId;
    }
}
