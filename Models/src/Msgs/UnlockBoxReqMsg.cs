/*
 * Request to unlock the box with the given long id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UnlockBoxReq)]
	[MessagePackObject]
	public struct UnlockBoxReqMsg
	{
		[Key(0)]
		public long BoxId;
	}
}
