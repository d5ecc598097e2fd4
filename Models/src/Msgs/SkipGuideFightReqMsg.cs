using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to skip the guide fight; answered by SkipGuideFightRspMsg.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_SkipGuideFight)]
    [MessagePackObject()]
    public struct SkipGuideFightReqMsg
    {
    }
}
