using System;
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 通知已催场
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyStalemate)]
    [MessagePackObject()]
    public struct NotifyStalemateMsg
    {
        /// <summary>
        /// 所属联盟
        /// </summary>
        [Key(0)]
        public int Union;
    }

    /// <summary>
    /// 通知已催场（冲垒晋守专用）
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyStalemateChongLie)]
    [MessagePackObject()]
    public struct NotifyStalemateChongLieMsg
    {
        /// <summary>
        /// 所属联盟
        /// </summary>
        [Key(0)]
        public int Union;

        /// <summary>
        /// 冲垒结束前紧靠长度（毫秒）
        /// </summary>
        [Key(1)]
        public Int64 ChongLieJinShouDurationMs;
    }
}
