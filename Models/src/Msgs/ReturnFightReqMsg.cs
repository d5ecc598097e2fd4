using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to return to the running fight; answered by ReturnFightRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_ReturnFight)]
    [MessagePackObject()]
    public struct ReturnFightReqMsg
    {
    }
}
