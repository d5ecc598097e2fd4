using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Removes all ordinary received message board items; answered by
    /// MessageBoardClearReceivedItemsRspMsg.
    /// </summary>
    [NetMessage(1240)]
    [MessagePackObject]
    public struct MessageBoardClearReceivedItemsReqMsg
    {
    }
}
