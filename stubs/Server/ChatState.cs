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
        /// <summary>Misc.MaxMessageBoardTotalSentTimes or MaxMessageBoardEveryoneSentTimes reached.</summary>
        public const int MessageBoardSentTimesUsedUp = 906;
        /// <summary>The item was liked by the player already, or Misc's like counts are used up.</summary>
        public const int MessageBoardCannotLike = 907;
    }

    /// <summary>
    /// The message boards by owner, and their item ids; who liked each item, and up to which item each owner read.
    /// </summary>
    public class ChatState
    {
        private long _nextItemId = 1;

        public Dictionary<int, List<MessageBoardItem>> Boards { get; } = new Dictionary<int, List<MessageBoardItem>>();
        public Dictionary<long, HashSet<int>> Likers { get; } = new Dictionary<long, HashSet<int>>();
        public Dictionary<int, long> ReadItemIds { get; } = new Dictionary<int, long>();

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
        /// The message boards; read it inside WithState's lock when the server is running.
        /// </summary>
        public ChatState ChatState => _chat;

        /// <summary>
        /// The user ids of the room (or fight) a user is in, the user included, or null when none: the room and fight
        /// handlers set these from their own state.
        /// </summary>
        public Func<int, IEnumerable<int>> RoomMembersOf { get; set; } = userId => null;
        public Func<int, IEnumerable<int>> FightMembersOf { get; set; } = userId => null;
    }
}
