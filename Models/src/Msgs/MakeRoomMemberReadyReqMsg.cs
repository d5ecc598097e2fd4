using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Marks the player ready in the room; answered by MakeRoomMemberReadyRspMsg.
    /// </summary>
    [NetMessage(1091)]
    [MessagePackObject]
    public struct MakeRoomMemberReadyReqMsg
    {
    }
}
