using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to restore the registered contest; answered by ResotreContestRspMsg. The
    /// type name keeps the misspelling of its reply.
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_ResotreContest)]
    [MessagePackObject()]
    public struct ResotreContestReqMsg
    {
    }
}
