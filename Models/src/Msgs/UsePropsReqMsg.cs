/*
 * Request to use a props item, given by its long id, with a count.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UsePropsReq)]
	[MessagePackObject]
	public struct UsePropsReqMsg
	{
		[Key(0)]
		public long Id;

		[Key(1)]
		public int Count;
	}
}
