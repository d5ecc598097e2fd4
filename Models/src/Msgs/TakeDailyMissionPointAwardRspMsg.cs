/*
 * Reply to a daily mission point award request, with an error code and an index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeDailyMissionPointAwardRsp)]
	[MessagePackObject]
	public struct TakeDailyMissionPointAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
		[Key(1)]
		public int Index;
	}
}
