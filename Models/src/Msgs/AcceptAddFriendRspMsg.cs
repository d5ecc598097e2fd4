using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受添加对方的好友请求
    /// </summary>
    [NetMessage(1124)]
    [MessagePackObject(false)]
    public struct AcceptAddFriendRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;

        /// <summary>
        /// 好友Id
        /// </summary>
        [Key(1)]
        public int FriendId;
    }
}
