/*
 * Reply to a chapter cover award request, with an error code and a definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeChapterCoverAwardRsp)]
	[MessagePackObject]
	public struct TakeChapterCoverAwardRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
		
		[Key(1)]
		public string DefineName;//NameAttribute
	}
}
