/*
 * Reply to taking the VIP weekly award, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeVipWeeklyAwardRsp)]
	[MessagePackObject]
	public struct TakeVipWeeklyAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
