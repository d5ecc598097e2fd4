// Stand-in for the game's servers: the friends, blocks and friend-relation state and its error codes.
using System.Collections.Generic;
using Models;

namespace Server
{
    /// <summary>
    /// Error codes of the friend and block handlers (8xx).
    /// </summary>
    public static class SocialErrorCode
    {
        /// <summary>No such player, or the player himself.</summary>
        public const int PlayerNotFound = 801;
        public const int AlreadyFriend = 802;
        /// <summary>A request to that player is already waiting for an answer.</summary>
        public const int AlreadyRequested = 803;
        /// <summary>No such friend, or not in the state the request needs (e.g. accepting what was not asked).</summary>
        public const int NotFriend = 804;
        /// <summary>Misc.MaxFriendCount reached.</summary>
        public const int TooManyFriends = 805;
        public const int AlreadyBlocked = 806;
        /// <summary>The target blocks the player.</summary>
        public const int Blocked = 807;
        /// <summary>Stamina was given to that friend already, or the day's gifts (Misc.MaxGivePowerToFriendTimes) are used up.</summary>
        public const int CannotGivePower = 808;
        /// <summary>No stamina from that friend to collect.</summary>
        public const int NoPowerToAccept = 809;
        /// <summary>The friend is in no room (TrackFriend).</summary>
        public const int FriendNotInRoom = 810;
        /// <summary>A relation proposal is waiting, or the relation is not a proposable one.</summary>
        public const int RelationRefused = 811;
    }

    /// <summary>
    /// Each player's friend list (his own Friend records, keyed by the other player's user id) and block list.
    /// A friendship is a pair of records, one on each side.
    /// </summary>
    public class SocialState
    {
        public Dictionary<int, Dictionary<int, Friend>> Friends { get; } = new Dictionary<int, Dictionary<int, Friend>>();
        public Dictionary<int, Dictionary<int, Block>> Blocks { get; } = new Dictionary<int, Dictionary<int, Block>>();

        public Dictionary<int, Friend> FriendsOf(int userId) => Of(Friends, userId);

        public Dictionary<int, Block> BlocksOf(int userId) => Of(Blocks, userId);

        public Friend FindFriend(int userId, int friendId) => FriendsOf(userId).TryGetValue(friendId, out var friend) ? friend : null;

        public bool IsBlocking(int userId, int blockId) => BlocksOf(userId).ContainsKey(blockId);

        private static Dictionary<int, T> Of<T>(Dictionary<int, Dictionary<int, T>> all, int userId)
        {
            if (!all.TryGetValue(userId, out var list))
                all.Add(userId, list = new Dictionary<int, T>());
            return list;
        }
    }
}
