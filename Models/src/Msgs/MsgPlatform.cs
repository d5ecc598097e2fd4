/*
 * Declares three MessagePack network messages: a platform command request, its response with the
 * command and result, and a request to relay an SMS auth code to a nation code and mobile number.
 * Each struct is tagged with its NetMessages id.
 */
using MessagePack;
using Common;
using Network;

namespace Models.Msgs
{
    [NetMessage(NetMessages.PlatformExecuteCommandReq)]
    [MessagePackObject]
    public struct PlatformExecuteCommandReqMsg
    {
        [Key(0)]
        public int PlatformId;
        [Key(1)]
        public string Command;
        [Key(2)]
        public string Param;
    }

    [NetMessage(NetMessages.PlatformExecuteCommandRsp)]
    [MessagePackObject]
    public struct PlatformExecuteCommandRspMsg
    {
        [Key(0)]
        public int ErrorCode;
        [Key(1)]
        public string Command;
        [Key(2)]
        public string Result;
    }

    [NetMessage(NetMessages.RelaySendSmsAuthCodeReq)]
    [MessagePackObject]
    public struct RelaySendSmsAuthCodeReqMsg
    {
        [Key(0)]
        public string NationCode;
        [Key(1)]
        public string Mobile;
        [Key(2)]
        public int HashCode;
    }
}
