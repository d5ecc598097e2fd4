// Stand-in for the game's servers: the chat error codes, the seams to the room and fight state, and the message boards.
using System;
using System.Collections.Generic;
using Models;

namespace Server
{
    /// <summary>
    /// Error codes of ChatHandlers.cs (their own range, beside ServerErrorCode's), answered in SendChatFailMsg
    /// and the message board replies.
    /// </summary>
    public static class ChatErrorCode
    {
        /// <summary>The receiver is unknown or not online.</summary>
        public const int ReceiverOffline = 901;
        public const int NotInRoom = 902;
        public const int NotInFamily = 903;
        public const int NotInFight = 904;
        public const int MessageBoardItemNotFound = 905;
    }

    /// <summary>
    /// The message boards by owner, and their item ids.
    /// </summary>
    public class ChatState
    {
        private long _nextItemId = 1;

        public Dictionary<int, List<MessageBoardItem>> Boards { get; } = new Dictionary<int, List<MessageBoardItem>>();

        public long NewItemId() => _nextItemId++;

        public List<MessageBoardItem> BoardOf(int userId)
        {
            if (!Boards.TryGetValue(userId, out var items))
                Boards.Add(userId, items = new List<MessageBoardItem>());
            return items;
        }
    }

    public partial class GameServerHost
    {
        private readonly ChatState _chat = new ChatState();

        /// <summary>
        /// The user ids of the room (or fight) a user is in, the user included, or null when none: the room and fight
        /// handlers set these from their own state.
        /// </summary>
        public Func<int, IEnumerable<int>> RoomMembersOf { get; set; } = userId => null;
        public Func<int, IEnumerable<int>> FightMembersOf { get; set; } = userId => null;
    }
}
