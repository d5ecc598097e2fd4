/*
 * Reply to a weekly mission point award request, with an error code and an index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeWeeklyMissionPointAwardRsp)]
	[MessagePackObject]
	public struct TakeWeeklyMissionPointAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes

		[Key(1)]
		public int Index;
	}
}
