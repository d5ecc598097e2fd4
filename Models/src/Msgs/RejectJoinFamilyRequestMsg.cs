/*
 * Request rejecting a member's request to join a family, identified by MemberId. The reply carries
 * an error code and repeats MemberId.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RejectJoinFamilyRequest)]
    [MessagePackObject()]
    public struct RejectJoinFamilyRequestReqMsg
    {
        [Key(0)]
        public int MemberId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RejectJoinFamilyRequest)]
    [MessagePackObject()]
    public struct RejectJoinFamilyRequestRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int MemberId;
    }
}
