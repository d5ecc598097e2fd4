/*
 * Reply that restores room state, with an error code and the full Room object.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_RestoreRoom)]
    [MessagePackObject()]
    public struct RestoreRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Room Room;
    }
}
