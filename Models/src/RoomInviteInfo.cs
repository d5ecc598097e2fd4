/*
 * MessagePack payload of an inviting user id and nickname, room id, map name, and a union and
 * index.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
	public class RoomInviteInfo
	{
		[Key(0)]
		public int UserId { get; set; }

		[Key(1)]
		public string NickName { get; set; }

		[Key(2)]
		public long RoomId { get; set; }

		[Key(3)]
		public string MapName { get; set; }

		[Key(4)]
		public int Union { get; set; }

		[Key(5)]
		public int Index { get; set; }
	}
}
