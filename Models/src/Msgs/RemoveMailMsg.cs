/*
 * Request naming one mail by MailId to remove, and a reply holding only an error code. The reply
 * therefore does not say which mail it answers.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 请求移除邮件
    /// C2G
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_RemoveMail)]
    [MessagePackObject()]
    public struct RemoveMailReqMsg
    {
        [Key(0)]
        public int MailId;
    }

    /// <summary>
    /// 回复邮件已经移除了
    /// G2C
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_RemoveMail)]
    [MessagePackObject()]
    public struct RemoveMailRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
