/*
 * Reply to a mission award request, with an error code and a definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeMissionAwardRsp)]
	[MessagePackObject]
	public struct TakeMissionAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes

		[Key(1)]
		public string DefineName;//NameAttribute
	}
}
