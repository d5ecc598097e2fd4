/*
 * Request to track the friend with the given id.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage(ProtocolCode.TrackFriendReq)]
	[MessagePackObject]
	public struct TrackFriendReqMsg
	{
		[Key(0)]
		public int FriendId;//追踪好友Id
	}
}
