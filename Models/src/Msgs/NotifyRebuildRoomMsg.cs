/*
 * Notification carrying the whole rebuilt Room object at key 0 and nothing else.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRebuildRoom)]
    [MessagePackObject()]
    public struct NotifyRebuildRoomMsg
    {
        [Key(0)]
        public Room Room;
    }
}
