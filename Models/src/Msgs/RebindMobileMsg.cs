/*
 * Request to rebind a mobile number, sending the nation code, number, password and SMS auth code
 * as strings. The reply returns an error code and the account string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RebindMobile)]
    [MessagePackObject()]
    public struct RebindMobileReqMsg
    {
        [Key(0)]
        public string NationCode;

        [Key(1)]
        public string Mobile;

        [Key(2)]
        public string Password;

        [Key(3)]
        public string AuthCode;
    }

    [NetMessage((ushort)MessageNumber.G2C_RebindMobile)]
    [MessagePackObject()]
    public struct RebindMobileRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string Account;
    }
}
