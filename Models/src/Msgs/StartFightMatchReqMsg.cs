using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to start fight matching; answered by StartFightMatchRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_StartFightMatch)]
    [MessagePackObject()]
    public struct StartFightMatchReqMsg
    {
    }
}
