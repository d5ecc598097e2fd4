/*
 * Notification of the line grid file now selected for the room, given as a string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifySelectRoomLineGridFile)]
    [MessagePackObject()]
    public struct NotifySelectRoomLineGridFileMsg
    {
        [Key(0)]
        public string LineGridFile;
    }
}
