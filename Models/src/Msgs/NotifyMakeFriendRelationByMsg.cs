/*
 * Notification giving the other player's id, the relation formed and its state; both enums are
 * sent as integers.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyMakeFriendRelationBy)]
    [MessagePackObject()]
    public struct NotifyMakeFriendRelationByMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public FriendRelation Relation;

        [Key(2)]
        public FriendRelationState RelationState;
    }
}
