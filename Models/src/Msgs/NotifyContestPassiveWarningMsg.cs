using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Warns the player about passive play in the contest.
    /// </summary>
    [NetMessage(1289)]
    [MessagePackObject]
    public struct NotifyContestPassiveWarningMsg
    {
    }
}
