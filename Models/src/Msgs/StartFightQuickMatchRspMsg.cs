/*
 * Cross-server reply to starting a quick match, carrying an error code and the current match
 * round.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.CrossServer_StartFightQuickMatchRsp)]
	[MessagePackObject]
	public struct StartFightQuickMatchRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes

		[Key(1)]
		public FightMatchRound Round;//FightMatchRound 当前跨服战斗匹配轮次
	}
}
