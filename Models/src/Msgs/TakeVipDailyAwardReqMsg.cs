using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Claims the VIP daily award; answered by TakeVipDailyAwardRspMsg.
    /// </summary>
    [NetMessage(ProtocolCode.TakeVipDailyAwardReq)]
    [MessagePackObject]
    public struct TakeVipDailyAwardReqMsg
    {
    }
}
