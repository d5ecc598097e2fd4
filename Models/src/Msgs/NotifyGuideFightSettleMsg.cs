using MessagePack;
using System;

namespace Models.Msgs
{
    /// <summary>
    /// 新手引导战斗结算通知消息
    /// </summary>
    [Network.NetMessageAttribute(1374)]
    [MessagePackObject]
    public struct NotifyGuideFightSettleMsg : Msgs.INotifyFightSettleMsg
    {
        /// <summary>
        /// 获胜的联盟
        /// </summary>
        [Key(0)]
        public int WinnerUnion { get; set; }
        /// <summary>
        /// 战斗结束耗时
        /// </summary>
        [Key(1)]
        public TimeSpan SpentTime { get; set; }
        /// <summary>
        /// 战斗结算ID（唯一值）
        /// </summary>
        [Key(2)]
        public long FightId { get; set; }
        /// <summary>
        /// 战报记录
        /// </summary>
        [Key(3)]
        public Models.LineGridRace RaceRecord { get; set; }

        /// <summary>
        /// 是否是被迫退出
        /// </summary>
        [Key(4)]
        public bool Quitted { get; set; }
        /// <summary>
        /// 被逼退出者的ID
        /// </summary>
        [Key(5)]
        public int TargetUserId { get; set; }

        /// <summary>
        /// 地图名称
        /// </summary>
        [Key(6)]
        public string MapName { get; set; }
        /// <summary>
        /// 是否消灭了最后的一块方块
        /// </summary>
        [Key(7)]
        public bool BattleEnded { get; set; }
    }
}
