using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that the missions were reset.
    /// </summary>
    [NetMessage(1064)]
    [MessagePackObject]
    public struct NotifyMissionsResetMsg
    {
    }
}
