/*
 * Reply to a fight start request, carrying an error code and a map name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.StartFightRsp)]
	[MessagePackObject]
	public struct StartFightRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
		
		[Key(1)]
		public string MapName;//NameAttribute
	}
}
