/*
 * Request to take an AccSignedin award at the given index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeAccSignedinAwardReq)]
	[MessagePackObject]
	public struct TakeAccSignedinAwardReqMsg
	{
		[Key(0)]
		public int Index;
	}
}
