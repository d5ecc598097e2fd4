/*
 * Request to take the sign-in award for a given day.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeSignedinAwardReq)]
	[MessagePackObject]
	public struct TakeSignedinAwardReqMsg
	{
		[Key(0)]
		public int Day;
	}
}
