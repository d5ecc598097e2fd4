/*
 * Request to use a photo as the head icon, chosen by its long id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UsePhotoHeadIconReq)]
	[MessagePackObject]
	public struct UsePhotoHeadIconReqMsg
	{
		[Key(0)]
		public long PhotoId;
	}
}
