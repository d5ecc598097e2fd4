/*
 * Request to reject a friend request from FriendId, with an IsQuiet flag. The reply repeats both
 * fields alongside the error code, so it can be matched to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RejectAddFriendReq)]
    [MessagePackObject()]
    public struct RejectAddFriendReqMsg
    {
        [Key(0)]
        public int FriendId;

        [Key(1)]
        public bool IsQuiet;
    }

    [NetMessage((ushort)MessageNumber.G2C_RejectAddFriendRsp)]
    [MessagePackObject()]
    public struct RejectAddFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;

        [Key(2)]
        public bool IsQuiet;
    }
}
