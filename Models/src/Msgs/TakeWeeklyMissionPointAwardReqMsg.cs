/*
 * Request to take a weekly mission point award at an index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeWeeklyMissionPointAwardReq)]
	[MessagePackObject]
	public struct TakeWeeklyMissionPointAwardReqMsg
	{
		[Key(0)]
		public int Index;
	}
}
