/*
 * Request to take a chapter cover award, named by its definition name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TakeChapterCoverAwardReq)]
	[MessagePackObject]
	public struct TakeChapterCoverAwardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
	}
}
