/*
 * Request removing the friend FriendId. The reply carries an error code and repeats FriendId, so
 * it can be matched to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RemoveFriendReq)]
    [MessagePackObject()]
    public struct RemoveFriendReqMsg
    {
        [Key(0)]
        public int FriendId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RemoveFriendRsp)]
    [MessagePackObject()]
    public struct RemoveFriendRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int FriendId;
    }
}
