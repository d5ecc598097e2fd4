/*
 * Reply to a head frame request, with an error code and a definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseHeadFrameRsp)]
	[MessagePackObject]
	public struct UseHeadFrameRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public string DefineName;
	}
}
