/*
 * Reply to a props card level-up request, with an error code and a definition name.
 */
using MessagePack;
using Network;

#pragma warning disable 1591

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.UpLevelPropsCardRsp)]
	[MessagePackObject]
	public struct UpLevelPropsCardRspMsg
	{
		[Key(0)]
		public int ErrorCode;
		
		[Key(1)]
		public string DefineName;//NameAttribute
	}
}
