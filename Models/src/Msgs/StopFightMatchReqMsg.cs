using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to stop fight matching; answered by StopFightMatchRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_StopFightMatch)]
    [MessagePackObject()]
    public struct StopFightMatchReqMsg
    {
    }
}
