/*
 * Notification that player FriendId rejected a friend relation, with the resulting relation state.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRejectedFriendRelationBy)]
    [MessagePackObject()]
    public struct NotifyRejectedFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelationState RelationState;
    }
}
