using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Claims the VIP weekly award; answered by TakeVipWeeklyAwardRspMsg.
    /// </summary>
    [NetMessage(ProtocolCode.TakeVipWeeklyAwardReq)]
    [MessagePackObject]
    public struct TakeVipWeeklyAwardReqMsg
    {
    }
}
