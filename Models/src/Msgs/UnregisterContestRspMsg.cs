/*
 * Reply to unregistering from a contest, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UnregisterContestRsp)]
	[MessagePackObject]
	public struct UnregisterContestRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
	}
}
