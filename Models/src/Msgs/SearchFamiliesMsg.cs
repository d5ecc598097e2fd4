/*
 * Family search request with a text condition and a long FamilyId. The reply returns an error code
 * and a list of FamilySearchResult entries.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SearchFamilies)]
    [MessagePackObject()]
    public struct SearchFamiliesReqMsg
    {
        [Key(0)]
        public string Condition;

        [Key(1)]
        public long FamilyId;
    }

    [NetMessage((ushort)MessageNumber.G2C_SearchFamilies)]
    [MessagePackObject()]
    public struct SearchFamiliesRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public List<FamilySearchResult> SearchResults;
    }
}
