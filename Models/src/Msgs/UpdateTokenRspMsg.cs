/*
 * Reply to a token update, carrying an error code and a token string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UpdateTokenRsp)]
	[MessagePackObject]
	public struct UpdateTokenRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public string Token;
	}
}
