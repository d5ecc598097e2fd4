using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 接受加入家族邀请消息
    /// </summary>
    [NetMessage(1324)]
    [MessagePackObject(false)]
    public struct AcceptJoinFamilyInviteReqMsg
    {
        /// <summary>
        /// 家族Id
        /// </summary>
        [Key(0)]
        public long FamilyId;
    }
}
