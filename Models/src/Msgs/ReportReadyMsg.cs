using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Reports that the player is ready in the fight.
    /// </summary>
    [NetMessage(1015)]
    [MessagePackObject]
    public struct ReportReadyMsg
    {
    }
}
