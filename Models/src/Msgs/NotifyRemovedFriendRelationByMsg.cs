/*
 * Notification that player FriendId removed a friend relation, with the relation state left
 * afterward.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRemovedFriendRelationBy)]
    [MessagePackObject()]
    public struct NotifyRemovedFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelationState RelationState;
    }
}
