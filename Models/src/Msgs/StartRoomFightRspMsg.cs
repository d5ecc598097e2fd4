/*
 * Reply to starting a room fight, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.StartRoomFightRsp)]
	[MessagePackObject]
	public struct StartRoomFightRspMsg
	{
		[Key(0)]
		public int ErrorCode;//ErrorCodes
	}
}
