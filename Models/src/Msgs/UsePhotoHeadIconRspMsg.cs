/*
 * Reply to a photo head icon request, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UsePhotoHeadIconRsp)]
	[MessagePackObject]
	public struct UsePhotoHeadIconRspMsg
	{
		[Key(0)]
		public int ErrorCode;
	}
}
