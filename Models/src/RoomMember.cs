/*
 * One slot of a room team, serialized by MessagePack without its Team back-reference, which
 * Room.Init restores along with Index. Clear returns the slot to Empty with user id 0, and
 * CopyFrom moves the occupant's user, info, owner flag and state while this slot keeps its own
 * Team and Index.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
	[MessagePackObject]
	public class RoomMember
	{
		[JsonIgnore]
		[IgnoreMember]
		public RoomTeam Team { get; set; }

		[Key(0)]
		public int Index { get; set; }
		
		[Key(1)]
		public int UserId { get; set; }
		
		[Key(2)]
		public PlayerInfo Info { get; set; }
		
		[Key(3)]
		public bool IsOwner { get; set; }
		
		[Key(4)]
		public RoomMemberState State { get; set; }

		public RoomMember()
		{

		}

		public RoomMember(RoomTeam team, int index)
		{
			Team = team;
			Index = index;
		}

		public void Clear()
		{
			UserId = 0;
			Info = null;
			IsOwner = false;
			State = RoomMemberState.Empty;
		}

		public void CopyFrom(RoomMember member)
		{
			UserId = member.UserId;
			Info = member.Info;
			IsOwner = member.IsOwner;
			State = member.State;
		}
	}
}
