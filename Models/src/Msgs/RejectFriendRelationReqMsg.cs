/*
 * Request to reject a friend relation with FriendId. The reply adds an error code, repeats
 * FriendId and gives the resulting FriendRelationState.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RejectFriendRelationReq)]
    [MessagePackObject()]
    public struct RejectFriendRelationReqMsg
    {
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RejectFriendRelationRsp)]
    [MessagePackObject()]
    public struct RejectFriendRelationRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public FriendRelationState RelationState;
    }
}
