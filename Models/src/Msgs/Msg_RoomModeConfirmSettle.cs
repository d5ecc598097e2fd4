using MessagePack;
using System;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 房间模式战斗结算信息
    /// </summary>
    [MessagePackObject]
    public struct RoomModeSettleInfo : IFightSettleDetails, IFightBaseSettleDetails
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
        /// 联盟消除的方块数
        /// </summary>
        [Key(2)]
        public int UnionErasedCellsCount { get; set; }
        /// <summary>
        /// 个人消除的方块数
        /// </summary>
        [Key(3)]
        public int PersonalErasedCellsCount { get; set; }
        /// <summary>
        /// 最高有效方块数
        /// </summary>
        [Key(4)]
        public int ValidCellsMaxCount { get; set; }
        /// <summary>
        /// 最大Combo数
        /// </summary>
        [Key(5)]
        public int MaxComboCount { get; set; }

        /// <summary>
        /// 分数
        /// </summary>
        [Key(6)]
        public int Score { get; set; }
        /// <summary>
        /// 名次
        /// </summary>
        [Key(7)]
        public int Ranking { get; set; }
        /// <summary>
        /// 是否完成比赛
        /// </summary>
        [Key(8)]
        public bool CompletedBattle { get; set; }
        /// <summary>
        /// 战斗耗时
        /// </summary>
        [Key(9)]
        public TimeSpan SpentTime { get; set; }
        /// <summary>
        /// 是否逃跑
        /// </summary>
        [Key(10)]
        public bool Escaped { get; set; }
        /// <summary>
        /// 是否消除地图上所有的方块
        /// </summary>
        [Key(11)]
        public bool UnerasedAllCells { get; set; }

        /// <summary>
        /// 掉落的宝箱
        /// </summary>
        [Key(12)]
        public string DroppedBoxDefineName { get; set; }
        /// <summary>
        /// 最佳记录
        /// </summary>
        [Key(13)]
        public Models.PersonalLineGridRace PersonalRaceRecord { get; set; }
        /// <summary>
        /// 玩家信息
        /// </summary>
        [Key(14)]
        public Models.PlayerInfo PlayerInfo { get; set; }
    }
    /// <summary>
    /// 房间模式战斗结算通知消息
    /// </summary>
    [Network.NetMessage(1027)]
    [MessagePackObject]
    public struct NotifyRoomModeSettleMsg : Msgs.INotifyFightSettleMsg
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
        /// 玩家个人战斗信息(战斗场景中座位顺序)
        /// </summary>
        [Key(4)]
        public List<RoomModeSettleInfo> Results { get; set; }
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
