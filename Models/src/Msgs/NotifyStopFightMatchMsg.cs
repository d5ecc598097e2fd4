using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that fight matching has stopped.
    /// </summary>
    [NetMessage(1058)]
    [MessagePackObject]
    public struct NotifyStopFightMatchMsg
    {
    }
}
