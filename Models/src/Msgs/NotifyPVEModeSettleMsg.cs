using MessagePack;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 大本营挑战通关结算通知消息
    /// </summary>
    [Network.NetMessage(1202)]
    [MessagePackObject]
    public struct NotifyPVEModeSettleMsg
    {
        /// <summary>
        /// 是否胜利
        /// </summary>
        [Key(0)]
        public bool IsWin { get; set; }
        /// <summary>
        /// 获得分数
        /// </summary>
        [Key(1)]
        public int Score { get; set; }
        /// <summary>
        /// 获得星数
        /// </summary>
        [Key(2)]
        public int Stars { get; set; }
        /// <summary>
        /// 获得额外金币
        /// </summary>
        [Key(3)]
        public int ExtraCoin { get; set; }
        /// <summary>
        /// 通关奖励
        /// </summary>
        [Key(4)]
        public List<DropResult> AwardDrops { get; set; }
    }
}
