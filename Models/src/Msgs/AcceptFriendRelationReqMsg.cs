using MessagePack; // 二进制序列化协议
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受添加对方的好友关系请求
    /// </summary>
    [NetMessage(1138)]
    [MessagePackObject(false)]
    public struct AcceptFriendRelationReqMsg
    {
        /// <summary>
        /// 好友Id
        /// </summary>
        [Key(0)]
        public int FriendId;
    }
}
