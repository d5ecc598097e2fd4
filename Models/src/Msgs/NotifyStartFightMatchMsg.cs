using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that fight matching has started.
    /// </summary>
    [NetMessage(1057)]
    [MessagePackObject]
    public struct NotifyStartFightMatchMsg
    {
    }
}
