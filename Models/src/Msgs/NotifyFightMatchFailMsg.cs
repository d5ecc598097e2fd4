using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that fight matching failed, which ends the matching round.
    /// </summary>
    [NetMessage(1063)]
    [MessagePackObject]
    public struct NotifyFightMatchFailMsg
    {
    }
}
