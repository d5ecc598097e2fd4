// Stand-in for the game's servers: the rooms, the invitations and the match rounds, and their error codes.
using System.Collections.Generic;
using Models;

namespace Server
{
    /// <summary>
    /// Error codes of the room and matching handlers (13xx).
    /// </summary>
    public static class RoomErrorCode
    {
        public const int NotInRoom = 1301;
        public const int AlreadyInRoom = 1302;
        /// <summary>No such room, scheme or map.</summary>
        public const int NotFound = 1303;
        public const int RoomFull = 1304;
        /// <summary>The seat asked for is taken or out of the room.</summary>
        public const int SeatRefused = 1305;
        public const int NotOwner = 1306;
        /// <summary>A member is not ready, or the owner is alone.</summary>
        public const int NotReady = 1307;
        /// <summary>The room's scheme does not allow this (matching, fighting).</summary>
        public const int SchemeRefused = 1308;
        public const int AlreadyMatching = 1309;
        public const int NotMatching = 1310;
        public const int NotInvited = 1311;
        /// <summary>The board file is not in the owner's unlocked range.</summary>
        public const int LineGridFileLocked = 1312;
    }

    /// <summary>
    /// One group of a match round: the players who entered it together (a room's members, or one player).
    /// </summary>
    public class MatchEntry
    {
        public FightMatchRound Round { get; set; }
        public FightMatchGroup Group { get; set; }
        public long RoomId { get; set; }
    }

    /// <summary>
    /// The rooms by id, the room of each member, the invitations waiting (room id and invited user id to the
    /// inviter) and the match groups of each matching player.
    /// </summary>
    public class RoomState
    {
        private long _nextRoomId = 1;

        public Dictionary<long, Room> Rooms { get; } = new Dictionary<long, Room>();
        public Dictionary<int, long> RoomOfUser { get; } = new Dictionary<int, long>();
        public Dictionary<(long RoomId, int UserId), int> Invites { get; } = new Dictionary<(long, int), int>();
        public Dictionary<int, MatchEntry> Matching { get; } = new Dictionary<int, MatchEntry>();
        public List<FightMatchRound> Rounds { get; } = new List<FightMatchRound>();

        public long NewRoomId() => _nextRoomId++;

        public Room RoomOf(int userId) => RoomOfUser.TryGetValue(userId, out var id) && Rooms.TryGetValue(id, out var room) ? room : null;
    }
}
