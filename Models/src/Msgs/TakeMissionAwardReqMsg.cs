/*
 * Request to take a mission award, named by its definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeMissionAwardReq)]
	[MessagePackObject]
	public struct TakeMissionAwardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
	}
}
