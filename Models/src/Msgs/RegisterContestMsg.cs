/*
 * Request to register for a contest named by its define name. The reply returns an error code and
 * the Contest object.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RegisterContest)]
    [MessagePackObject()]
    public struct RegisterContestReqMsg
    {
        [Key(0)]
        public string DefineName;
    }

    [NetMessage((ushort)MessageNumber.G2C_RegisterContest)]
    [MessagePackObject()]
    public struct RegisterContestRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Contest Contest;
    }
}
