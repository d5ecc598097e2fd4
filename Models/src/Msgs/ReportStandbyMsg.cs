using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Reports that the player is on standby in the fight.
    /// </summary>
    [NetMessage(1016)]
    [MessagePackObject]
    public struct ReportStandbyMsg
    {
    }
}
