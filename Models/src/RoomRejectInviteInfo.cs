/*
 * MessagePack payload of a user id, nickname and room id.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
	public class RoomRejectInviteInfo
	{
		[Key(0)]
		public int UserId { get; set; }

		[Key(1)]
		public string NickName { get; set; }

		[Key(2)]
		public long RoomId { get; set; }
	}
}
