using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to leave the current room; answered by LeaveRoomRspMsg.
    /// </summary>
    [NetMessage(1086)]
    [MessagePackObject]
    public struct LeaveRoomReqMsg
    {
    }
}
