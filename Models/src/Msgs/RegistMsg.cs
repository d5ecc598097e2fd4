/*
 * Registration request with a platform id, account, password, auth code, device string and sharer
 * id, answered by a reply with only an error code.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_Regist)]
    [MessagePackObject()]
    public struct RegistReqMsg
    {
        [Key(0)]
        public int PlatformId;

        [Key(1)]
        public string Account;

        [Key(2)]
        public string Password;

        [Key(3)]
        public string AuthCode;

        [Key(4)]
        public string Device;

        /// <summary>
        /// This is a plain int, so a request that leaves it unset sends 0.
        /// </summary>
        [Key(5)]
        public int SharerId;
    }

    [NetMessage((ushort)MessageNumber.G2C_Regist)]
    [MessagePackObject()]
    public struct RegistRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
