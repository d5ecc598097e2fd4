/*
 * Request for an SMS auth code, sent to a nation code and mobile number. The reply gives an error
 * code and a validity time whose unit is not fixed here.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_SendSmsAuthCode)]
    [MessagePackObject()]
    public struct SendSmsAuthCodeReqMsg
    {
        [Key(0)]
        public string NationCode;

        [Key(1)]
        public string Mobile;
    }

    [NetMessage((ushort)MessageNumber.G2C_SendSmsAuthCode)]
    [MessagePackObject()]
    public struct SendSmsAuthCodeRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public int ValidityTime;
    }
}
