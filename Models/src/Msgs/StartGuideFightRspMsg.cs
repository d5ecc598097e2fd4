/*
 * Reply to a guide fight start request, with an error code and a map name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.StartGuideFightRsp)]
	[MessagePackObject]
	public struct StartGuideFightRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public string MapName;
	}
}
