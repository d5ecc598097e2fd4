/*
 * Ping request and reply, each carrying a long Timestamp at key 0; both ends must agree on its
 * unit and epoch.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_Ping)]
    [MessagePackObject()]
    public struct PingReqMsg
    {
        [Key(0)]
        public long Timestamp;
    }

    [NetMessage((ushort)MessageNumber.G2C_Ping)]
    [MessagePackObject()]
    public struct PingRspMsg
    {
        [Key(0)]
        public long Timestamp;
    }
}
