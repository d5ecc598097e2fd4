/*
 * Response to an SMS auth-code relay, with an error code, a validity time and a HashCode field
 * also found in the request.
 */
using MessagePack;
using Common;
using Network;

namespace Models.Msgs
{
    [NetMessage(NetMessages.RelaySendSmsAuthCodeRsp)]
    [MessagePackObject]
    public struct RelaySendSmsAuthCodeRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public int ValidityTime;
        [Key(2)]
        public int HashCode;
    }
}
