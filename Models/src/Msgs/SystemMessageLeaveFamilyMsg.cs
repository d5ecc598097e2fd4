/*
 * System notice that a member left a family, giving the member's id and nickname.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.SystemMessageLeaveFamily)]
	[MessagePackObject]
	public struct SystemMessageLeaveFamilyMsg
	{
		[Key(0)]
		public int MemberId;

		[Key(1)]
		public string NickName;
	}
}
