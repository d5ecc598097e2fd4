/*
 * Request to take a daily mission point award at an index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeDailyMissionPointAwardReq)]
	[MessagePackObject]
	public struct TakeDailyMissionPointAwardReqMsg
	{
		[Key(0)]
		public int Index;
	}
}
