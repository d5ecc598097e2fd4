using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to quit the current fight; answered by QuitFightRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_QuitFight)]
    [MessagePackObject()]
    public struct QuitFightReqMsg
    {
    }
}
