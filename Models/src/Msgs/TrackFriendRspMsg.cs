/*
 * Reply to a friend tracking request, with an error code, the friend's id and a long room id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TrackFriendRsp)]
	[MessagePackObject]
	public struct TrackFriendRspMsg
	{
		[Key(0)]
		public int ErrorCode;

		[Key(1)]
		public int FriendId;//追踪好友Id

		[Key(2)]
		public long RoomId;//追踪好友所在房间Id -1:不在房间 0:在匹配中
	}
}
