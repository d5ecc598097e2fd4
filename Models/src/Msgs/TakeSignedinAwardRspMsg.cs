/*
 * Reply to a sign-in award request, with an error code and a day.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeSignedinAwardRsp)]
	[MessagePackObject]
	public struct TakeSignedinAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes

		[Key(1)]
		public int Day;
	}
}
