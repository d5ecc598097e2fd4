/*
 * Reply to taking off a props card, holding only an error code.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UnwearPropsCardRsp)]
	[MessagePackObject]
	public struct UnwearPropsCardRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
