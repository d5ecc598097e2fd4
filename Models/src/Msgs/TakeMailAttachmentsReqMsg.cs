/*
 * Request to take the attachments of the mail with the given id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeMailAttachmentsReq)]
	[MessagePackObject]
	public struct TakeMailAttachmentsReqMsg
	{
		[Key(0)]
		public int MailId;
	}
}
