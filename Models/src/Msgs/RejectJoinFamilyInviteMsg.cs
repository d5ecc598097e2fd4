/*
 * Request rejecting an invite to join the family with FamilyId, answered by a reply with only an
 * error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RejectJoinFamilyInvite)]
    [MessagePackObject()]
    public struct RejectJoinFamilyInviteReqMsg
    {
        [Key(0)]
        public long FamilyId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RejectJoinFamilyInvite)]
    [MessagePackObject()]
    public struct RejectJoinFamilyInviteRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
