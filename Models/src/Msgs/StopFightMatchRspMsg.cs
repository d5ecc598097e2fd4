/*
 * Cross-server reply to stopping fight matching, holding only an error code.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.CrossServer_StopFightMatchRsp)]
	[MessagePackObject]
	public struct StopFightMatchRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
	}
}
