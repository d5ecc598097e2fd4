/*
 * Reply to taking the default role, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeDefaultRoleRsp)]
	[MessagePackObject]
	public struct TakeDefaultRoleRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
