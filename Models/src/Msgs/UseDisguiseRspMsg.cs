/*
 * Reply to a disguise request, with an error code and a definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseDisguiseRsp)]
	[MessagePackObject]
	public struct UseDisguiseRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public string DefineName;
	}
}
