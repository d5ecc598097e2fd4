/*
 * Request removing a hint of one HintType, sent as the enum's integer value. The reply carries
 * only an error code.
 */
using System;
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RemoveHint)]
    [MessagePackObject()]
    public struct RemoveHintReqMsg
    {
        [Key(0)]
        public HintType Type;
    }

    [NetMessage((ushort)MessageNumber.G2C_RemoveHint)]
    [MessagePackObject()]
    public struct RemoveHintRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
