/*
 * Request selecting which props card suit is current by index. The reply holds only an error code
 * and does not repeat the index.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SetCurrentPropsCardSuitIndex)]
    [MessagePackObject()]
    public struct SetCurrentPropsCardSuitIndexReqMsg
    {
        [Key(0)]
        public int SuitIndex;
    }

    [NetMessage((ushort)MessageNumber.G2C_SetCurrentPropsCardSuitIndex)]
    [MessagePackObject()]
    public struct SetCurrentPropsCardSuitIndexRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
