using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Withdraws the contest registration; answered by UnregisterContestRspMsg.
    /// </summary>
    [NetMessage(ProtocolCode.UnregisterContestReq)]
    [MessagePackObject]
    public struct UnregisterContestReqMsg
    {
    }
}
