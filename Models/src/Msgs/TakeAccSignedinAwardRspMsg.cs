/*
 * Reply to an AccSignedin award request, returning an error code and an index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeAccSignedinAwardRsp)]
	[MessagePackObject]
	public struct TakeAccSignedinAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes

		[Key(1)]
		public int Index;
	}
}
