/*
 * Request choosing a room's line grid file by string, answered by a reply that holds only an error
 * code. The same file name is carried by NotifySelectRoomLineGridFileMsg.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SelectRoomLineGridFile)]
    [MessagePackObject()]
    public struct SelectRoomLineGridFileReqMsg
    {
        [Key(0)]
        public string LineGridFile;
    }

    [NetMessage((ushort)MessageNumber.G2C_SelectRoomLineGridFile)]
    [MessagePackObject()]
    public struct SelectRoomLineGridFileRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
