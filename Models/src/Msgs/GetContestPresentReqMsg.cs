using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks for the contest present; GetContestPresentRspMsg carries the amount.
    /// </summary>
    [NetMessage(1293)]
    [MessagePackObject]
    public struct GetContestPresentReqMsg
    {
    }
}
