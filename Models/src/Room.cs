/*
 * Models a match room made of teams of member slots, serialized with MessagePack by integer keys;
 * the team-to-room and member-to-team back-references are left out of both MessagePack and JSON.
 * Rebuild allocates fresh teams and slots with those links set, while Init restores the links and
 * indexes on an existing Teams array, so a deserialized room needs Init before Team or Room links
 * are used. Scheme and Map resolve their names through singleton managers on every read. The
 * aggregate queries walk teams in index order, and Foreach visits every slot team by team,
 * stopping as soon as the callback returns false.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Common;

namespace Models
{
	[MessagePackObject]
	public class Room
	{
		[Key(0)]
		public int TeamCount { get; set; }
		
		[Key(1)]
		public int MemberCountPerTeam { get; set; }

		[Key(2)]
		public long Id { get; set; }

		[Key(3)]
		public string SchemeName { get; set; }

		[JsonIgnore]
		[IgnoreMember]
		public RoomScheme Scheme
		{
			// Looked up on each access rather than cached; RoomSchemeManager gives null when the
			// name is not configured.
			get { return Singleton<RoomSchemeManager>.Instance.GetSchemeByName(SchemeName); }
		}

		[Key(4)]
		public string MapName { get; set; }

		[JsonIgnore]
		[IgnoreMember]
		public Map Map
		{
			get { return Singleton<MapManager>.Instance.GetMapByName(MapName); }
		}

		[Key(5)]
		public string VoiceName { get; set; }

		[Key(6)]
		public RoomTeam[] Teams { get; set; }

		[Key(7)]
		public RoomOption Option { get; set; }

		[Key(8)]
		public string LineGridFile { get; set; }

		[Key(9)]
		public LineGridRace Race { get; set; }

		[JsonIgnore]
		[IgnoreMember]
		public int MemberCount
		{
			// Capacity, not occupancy: 2 teams of 3 give 6 whoever has joined; JoinedMemberCount
			// counts occupied slots.
			get { return TeamCount * MemberCountPerTeam; }
		}

		[JsonIgnore]
		[IgnoreMember]
		public bool IsEmpty
		{
			get
			{
				// With zero teams this returns true, and so do IsFull and IsReady below.
				foreach (RoomTeam team in Teams)
				{
					if (!team.IsEmpty)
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
				foreach (RoomTeam team in Teams)
				{
					if (!team.IsFull)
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
				foreach (RoomTeam team in Teams)
				{
					if (!team.IsReady)
					{
						return false;
					}
				}
				return true;
			}
		}

		[JsonIgnore]
		[IgnoreMember]
		public int JoinedMemberCount
		{
			get
			{
				int count = 0;
				// The callback always returns true, so every slot is visited and counted when not
				// Empty.
				Foreach(member =>
				{
					if(member.State != RoomMemberState.Empty)
					{
						++count;
					}
					return true;
				});
				return count;
			}
		}

        [JsonIgnore]
        [IgnoreMember]
        public RoomMember Owner
        {
			get
			{
				RoomMember owner = null;
				// Returning false stops the walk at the first slot flagged as owner; owner stays
				// null if none is.
				Foreach(member =>
                {
					if(member.IsOwner)
					{
						owner = member;
						return false;
					}
					return true;
				});
				return owner;
            }
		}

		/// <summary>
		/// Leaves Teams null for deserializers, so Teams must be set and Init called before the
		/// queries run.
		/// </summary>
		public Room()
		{

		}

		public Room(int teamCount, int memberCountPerTeam)
		{
			Rebuild(teamCount, memberCountPerTeam);
		}

		public void Rebuild(int teamCount, int memberCountPerTeam)
		{
			TeamCount = teamCount;
			MemberCountPerTeam = memberCountPerTeam;
			Teams = new RoomTeam[teamCount];
			for (int i = 0; i < Teams.Length; i++)
			{
				// Union is one-based: index 0 gets union 1, index 1 gets union 2.
				RoomTeam team = new RoomTeam(this, i, i + 1, memberCountPerTeam);
				Teams[i] = team;
			}
		}

		/// <summary>
		/// Resets each Index to its array position and relinks parents, which serialization does
		/// not carry.
		/// </summary>
		public void Init()
		{
			for (int i = 0; i < Teams.Length; i++)
			{
				RoomTeam team = Teams[i];
				team.Room = this;
				team.Index = i;

				for (int j = 0; j < team.Members.Length; j++)
				{
					RoomMember member = team.Members[j];
					member.Team = team;
					member.Index = j;
				}
			}
		}

		public RoomTeam GetTeam(int index)
		{
			if (index >= 0 && index < Teams.Length)
			{
				return Teams[index];
			}

			return null;
		}

		public RoomTeam GetTeamByUnion(int union)
		{
			// First team whose union matches, or null.
			return Array.Find(Teams, team => team.Union == union);
		}

		public RoomTeam GetJoinableTeam()
		{
			// Reads the Team link of the first empty slot, so it depends on links set by Rebuild
			// or Init.
			var member = GetJoinableMember();
			if (member != null)
			{
				return member.Team;
			}
			return null;
		}

		public RoomMember GetJoinableMember()
		{
			// Teams are scanned in index order, so earlier teams fill before later ones.
			foreach (RoomTeam team in Teams)
			{
				RoomMember member = team.GetMemberByState(RoomMemberState.Empty);
				if (member != null)
				{
					return member;
				}
			}
			return null;
		}

		public RoomMember GetMemberByUserId(int userId)
		{
			foreach (RoomTeam team in Teams)
			{
				RoomMember member = team.GetMemberByUserId(userId);
				if (member != null)
				{
					return member;
				}
			}
			return null;
		}

		public RoomMember GetFirstJoinedMember()
		{
			foreach (RoomTeam team in Teams)
			{
				RoomMember member = team.GetFirstJoinedMember();
				if (member != null)
				{
					return member;
				}
			}
            return null;
		}

        /// <summary>
        /// Returns false when the callback stopped the walk, true when every slot was visited.
        /// </summary>
        public bool Foreach(Func<RoomMember, bool> callback)
		{
			foreach (RoomTeam team in Teams)
			{
				foreach (RoomMember member in team.Members)
				{
					if(!callback(member))
                    {
						return false;
                    }
				}
			}
			return true;
		}
	}
}
