/*
 * Carries a recommended player's user id, tag and PlayerInfo as a MessagePack object.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
	public class RecommendPlayerInfo
	{
		[Key(0)]
		public int UserId { get; set; }

		[Key(1)]
		public RecommendPlayerTag Tag { get; set; }

		[Key(2)]
		public PlayerInfo PlayerInfo { get; set; }
	}
}
