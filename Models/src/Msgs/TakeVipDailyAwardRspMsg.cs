/*
 * Reply to taking the VIP daily award, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeVipDailyAwardRsp)]
	[MessagePackObject]
	public struct TakeVipDailyAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
