using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the player that hunting is now enabled in the last stand fight.
    /// </summary>
    [NetMessage(1337)]
    [MessagePackObject]
    public struct NotifyEnableHuntMsg
    {
    }
}
