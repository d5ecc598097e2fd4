/*
 * Reply to a mail attachment request, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeMailAttachmentsRsp)]
	[MessagePackObject]
	public struct TakeMailAttachmentsRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
