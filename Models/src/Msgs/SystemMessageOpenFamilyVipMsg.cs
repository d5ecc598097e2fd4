/*
 * System notice that a member opened family VIP, with the member's id, nickname and a number of
 * days.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.SystemMessageOpenFamilyVip)]
	[MessagePackObject]
	public struct SystemMessageOpenFamilyVipMsg
	{
		[Key(0)]
		public int MemberId;

		[Key(1)]
		public string NickName;

		[Key(2)]
		public int Days;
	}
}
