/*
 * Request to switch to a built-in head icon, named by its definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UseBuiltinHeadIconReq)]
	[MessagePackObject]
	public struct UseBuiltinHeadIconReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
	}
}
