/*
 * Plain configuration record for a room scheme, loaded from RoomSchemes.json by RoomSchemeManager.
 */
namespace Models
{
	public class RoomScheme
	{
		public string Title { get; set; }
		public int TeamCount { get; set; }
		public int MemberCountPerTeam { get; set; }
		public int TotalSeconds { get; set; }
		public bool CanMatch { get; set; }
		public bool CanFight { get; set; }
		public int MinMemberCountForRobot { get; set; }
	}
}
