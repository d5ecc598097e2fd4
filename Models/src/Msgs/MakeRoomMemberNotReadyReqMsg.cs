using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Withdraws the player's ready state in the room; answered by
    /// MakeRoomMemberNotReadyRspMsg.
    /// </summary>
    [NetMessage(1094)]
    [MessagePackObject]
    public struct MakeRoomMemberNotReadyReqMsg
    {
    }
}
