using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受加入家族邀请消息
    /// </summary>
    [NetMessage(1327)]
    [MessagePackObject(false)]
    public struct AcceptJoinFamilyInviteRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;

         /// <summary>
        /// 被接受的家族
        /// </summary>
        [Key(1)]
        public Family Family;
    }
}
