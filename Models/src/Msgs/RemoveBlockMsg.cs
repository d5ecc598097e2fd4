/*
 * Request removing the block with id BlockId. The reply carries an error code and repeats BlockId,
 * so it can be matched to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RemoveBlock)]
    [MessagePackObject()]
    public struct RemoveBlockReqMsg
    {
        [Key(0)]
        public int BlockId;
    }

    [NetMessage((ushort)MessageNumber.G2C_RemoveBlock)]
    [MessagePackObject()]
    public struct RemoveBlockRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int BlockId;
    }
}
