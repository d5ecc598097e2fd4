using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Warns the player about abnormal play in the contest.
    /// </summary>
    [NetMessage(1290)]
    [MessagePackObject]
    public struct NotifyContestAbnormalWarningMsg
    {
    }
}
