/*
 * Request to rebuild a room from a scheme name, a map name and a RoomOption, answered by a reply
 * that holds only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RebuildRoom)]
    [MessagePackObject()]
    public struct RebuildRoomReqMsg
    {
        [Key(0)]
        public string SchemeName;

        [Key(1)]
        public string MapName;

        [Key(2)]
        public RoomOption Option;
    }

    [NetMessage((ushort)MessageNumber.G2C_RebuildRoom)]
    [MessagePackObject()]
    public struct RebuildRoomRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
