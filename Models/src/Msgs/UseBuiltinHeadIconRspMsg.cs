/*
 * Reply to a built-in head icon request, holding only an error code.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseBuiltinHeadIconRsp)]
	[MessagePackObject]
	public struct UseBuiltinHeadIconRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
