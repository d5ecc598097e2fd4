/*
 * Request naming one mail by MailId to mark as read, and a reply carrying only an error code. The
 * reply therefore does not say which mail it answers.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 请求读取邮件
    /// C2G
    /// </summary>
    [NetMessage((ushort)MessageNumber.C2G_ReadMail)]
    [MessagePackObject()]
    public struct ReadMailReqMsg
    {
        [Key(0)]
        public int MailId;
    }

    /// <summary>
    /// 回复邮件已经读过了
    /// G2C
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_ReadMail)]
    [MessagePackObject()]
    public struct ReadMailRspMsg
    {
        [Key(0)]
        public int ErrorCode;
    }
}
