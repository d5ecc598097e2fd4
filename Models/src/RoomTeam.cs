/*
 * Models one team of fixed-size member slots, serialized by MessagePack without its Room
 * back-reference. Emptiness, fullness and readiness are worked out from slot states on every read,
 * and the lookup methods return the first matching slot in index order or null.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
	[MessagePackObject]
	public class RoomTeam
	{
		[JsonIgnore]
		[IgnoreMember]
		public Room Room { get; set; }

		[Key(0)]
		public int Index { get; set; }
		
		[Key(1)]
		public int Union { get; set; }
		
		[Key(2)]
		public RoomMember[] Members { get; set; }

		[JsonIgnore]
		[IgnoreMember]
		public bool IsEmpty
		{
			get
			{
				foreach (RoomMember member in Members)
				{
					if (member.State != RoomMemberState.Empty)
					{
						return false;
					}
				}
				return true;
			}
		}

		[JsonIgnore]
		[IgnoreMember]
		public bool IsFull
		{
			get
			{
				// A team with zero slots counts as both empty and full.
				foreach (RoomMember member in Members)
				{
					if (member.State == RoomMemberState.Empty)
					{
						return false;
					}
				}
				return true;
			}
		}

		[JsonIgnore]
		[IgnoreMember]
		public bool IsReady
		{
			get
			{
				foreach (RoomMember member in Members)
				{
					// Empty slots don't block readiness, so a team with nobody joined counts as
					// ready.
					if (member.State != RoomMemberState.Empty && member.State != RoomMemberState.Ready)
					{
						return false;
					}
				}
				return true;
			}
		}

		public RoomTeam()
		{

		}

		/// <summary>
		/// union is stored as given; Room.Rebuild passes index + 1.
		/// </summary>
		public RoomTeam(Room room, int index, int union, int memberCount)
		{
			Room = room;
			Index = index;
			Union = union;
			Members = new RoomMember[memberCount];
			for (int i = 0; i < Members.Length; i++)
			{
				// Each slot starts Empty, pointing back at this team with its array position as
				// Index.
				RoomMember member = new RoomMember(this, i);
				Members[i] = member;
			}
		}

		public RoomMember GetMember(int index)
		{
			if (index >= 0 && index < Members.Length)
			{
				return Members[index];
			}
			return null;
		}

		public RoomMember GetMemberByUserId(int userId)
		{
			// Cleared and new slots have UserId 0, so asking for user 0 returns the first such
			// slot.
			return Array.Find(Members, member => member.UserId == userId);
		}

		public RoomMember GetMemberByState(RoomMemberState state)
		{
			return Array.Find(Members, member => member.State == state);
		}

		public RoomMember GetFirstJoinedMember()
		{
			return Array.Find(Members, member => member.State != RoomMemberState.Empty);
		}
	}
}
