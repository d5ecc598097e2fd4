/*
 * Request to level up the props card named by its definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UpLevelPropsCardReq)]
	[MessagePackObject]
	public struct UpLevelPropsCardReqMsg
	{
		[Key(0)]
		public string DefineName;//NameAttribute
	}
}
