using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player the contest has started; the ready countdown ends.
    /// </summary>
    [NetMessage(1281)]
    [MessagePackObject]
    public struct NotifyContestStartedMsg
    {
    }
}
