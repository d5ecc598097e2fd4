using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受加入家族申请消息
    /// </summary>
    [NetMessage(1307)]
    [MessagePackObject(false)]
    public struct AcceptJoinFamilyRequestReqMsg
    {
        /// <summary>
        /// 成员Id
        /// </summary>
        [Key(0)]
        public int MemberId;
    }
}
