using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受添加对方的好友关系请求
    /// </summary>
    [NetMessage(1139)]
    [MessagePackObject(false)]
    public struct AcceptFriendRelationRspMsg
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

        /// <summary>
        /// 关系类型
        /// </summary>
        [Key(2)]
        public FriendRelation Relation;

        /// <summary>
        /// 关系状态
        /// </summary>
        [Key(3)]
        public FriendRelationState RelationState;
    }
}
