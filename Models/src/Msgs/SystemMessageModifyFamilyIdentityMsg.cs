/*
 * System notice that a family member's identity changed, carrying the member's id and nickname
 * with both the old and the new identity.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.SystemMessageModifyFamilyIdentity)]
	[MessagePackObject]
	public struct SystemMessageModifyFamilyIdentityMsg
	{
		[Key(0)]
		public int MemberId;

		[Key(1)]
		public string NickName;

		[Key(2)]
		public FamilyIdentity OldIdentity;

		[Key(3)]
		public FamilyIdentity NewIdentity;
	}
}
