/*
 * Request to start a guide fight on the named map.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.StartGuideFightReq)]
	[MessagePackObject]
	public struct StartGuideFightReqMsg
	{
		[Key(0)]
		public string MapName;
	}
}
