using MessagePack;
using System;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 联赛模式战斗结算信息
    /// </summary>
    [Network.NetMessageAttribute(1292)]
    [MessagePackObject]
    public struct ContestSettleInfo : IContestSettleDetails, IFightBaseSettleDetails
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [Key(0)]
        public int UserId { get; set; }
        /// <summary>
        /// 联盟
        /// </summary>
        [Key(1)]
        public int Union { get; set; }
        /// <summary>
        /// 名次
        /// </summary>
        [Key(2)]
        public int Ranking { get; set; }
        /** 比赛结算后的分数 **/
        [Key(3)]
        public int Score { get; set; }
        /// <summary>
        /// ContestScore is carried separately from Score at key 3, so the two must not be merged or
        /// swapped. MessagePack serializes integer keys by position in an array, so this index has
        /// to stay 4. Renumbering, removing or reusing it shifts every later field for any peer
        /// that still uses this layout. New fields should take unused keys above 9.
        /// </summary>
        [Key(4)]
        public int ContestScore { get; set; }
        /// <summary>
        /// 个人消除的方块数
        /// </summary>
        [Key(5)]
        public int PersonalErasedCellsCount { get; set; }
        /// <summary>
        /// 最大Combo数
        /// </summary>
        [Key(6)]
        public int MaxComboCount { get; set; }
        /// <summary>
        /// 战斗耗时
        /// </summary>
        [Key(7)]
        public TimeSpan SpentTime { get; set; }
        /// <summary>
        /// 掉落的宝箱
        /// </summary>
        [Key(8)]
        public string DroppedBoxDefineName { get; set; }
        /// <summary>
        /// 玩家信息
        /// </summary>
        [Key(9)]
        public Models.PlayerInfo PlayerInfo { get; set; }
    }
    /// <summary>
    /// 联赛模式战斗结算通知消息
    /// </summary>
    [Network.NetMessageAttribute(1291)]
    [MessagePackObject]
    public struct NotifyContestSettleMsg : Msgs.INotifyFightSettleMsg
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
        /// 玩家个人战斗信息
        /// </summary>
        [Key(4)]
        public List<ContestSettleInfo> Results { get; set; }
        /// <summary>
        /// 是否是被迫退出
        /// </summary>
        [Key(5)]
        public bool Quitted { get; set; }
        /// <summary>
        /// 被逼退出者的ID
        /// </summary>
        [Key(6)]
        public int TargetUserId { get; set; }

        /// <summary>
        /// 地图名称
        /// </summary>
        [Key(7)]
        public string MapName { get; set; }
        /// <summary>
        /// 是否消灭了最后的一块方块
        /// </summary>
        [Key(8)]
        public bool BattleEnded { get; set; }
    }
}
