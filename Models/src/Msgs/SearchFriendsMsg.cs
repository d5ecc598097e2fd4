/*
 * Player search request by a text condition. The reply returns an error code and the matching
 * players as a PlayerInfo list, which is null if left unset.
 */
using System.Collections.Generic;
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SearchFriends)]
    [MessagePackObject()]
    public struct SearchFriendsReqMsg
    {
        [Key(0)]
        public string Condition;
    }

    [NetMessage((ushort)MessageNumber.G2C_SearchFriends)]
    [MessagePackObject()]
    public struct SearchFriendsRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public List<PlayerInfo> Results;
    }
}
