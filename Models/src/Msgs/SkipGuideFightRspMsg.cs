/*
 * Reply to skipping the guide fight, holding only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_SkipGuideFight)]
    [MessagePackObject()]
    public struct SkipGuideFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
