/*
 * System notice that a member joined a family, giving the member's id and nickname.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.SystemMessageJoinFamily)]
	[MessagePackObject]
	public struct SystemMessageJoinFamilyMsg
	{
		[Key(0)]
		public int MemberId;

		[Key(1)]
		public string NickName;
	}
}
