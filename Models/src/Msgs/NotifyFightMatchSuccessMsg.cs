using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that fight matching succeeded, which ends the matching round.
    /// </summary>
    [NetMessage(1062)]
    [MessagePackObject]
    public struct NotifyFightMatchSuccessMsg
    {
    }
}
