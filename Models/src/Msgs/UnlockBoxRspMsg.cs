/*
 * Reply to an unlock box request, with an error code and a box id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UnlockBoxRsp)]
	[MessagePackObject]
	public struct UnlockBoxRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public long BoxId;
	}
}
