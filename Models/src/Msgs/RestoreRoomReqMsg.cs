using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to restore the player's room after a reconnect; answered by RestoreRoomRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_RestoreRoom)]
    [MessagePackObject()]
    public struct RestoreRoomReqMsg
    {
    }
}
