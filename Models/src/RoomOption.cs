/*
 * Wraps the room's props mode option as a MessagePack object.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
	public class RoomOption
	{
		[Key(0)]
		public PropsModeOption PropsModeOption { get; set; }
	}
}
