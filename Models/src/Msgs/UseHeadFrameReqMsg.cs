/*
 * Request to use the head frame named by its definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseHeadFrameReq)]
	[MessagePackObject]
	public struct UseHeadFrameReqMsg
	{
		[Key(0)]
		public string DefineName;
	}
}
