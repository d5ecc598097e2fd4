/*
 * Reply to wearing a props card, holding only an error code.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.WearPropsCardRsp)]
	[MessagePackObject]
	public struct WearPropsCardRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
