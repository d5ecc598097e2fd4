/*
 * Holds one line cell's configuration as plain settable properties, inheriting from Define and
 * tagged with the LineCellDefines.json name. Only CustomCard is computed: it is true when States
 * has at least one entry, so a null array and an empty array both give false.
 */
using Common;
using Models.Interface;

namespace Models
{
    /// <summary>
    /// The attribute only carries the JSON file name as a string; this class does no loading or
    /// parsing itself.
    /// </summary>
    [DefineAttribute("LineCellDefines.json")]
    public class LineCellDefine : Define
    {
        // 是否固定位置
        public bool ReservedPosition { get; set; }

        // 分数值
        public int ScoreValue { get; set; }

        // 生命值
        public int MaxHP { get; set; }
        /// <summary>
        /// Starting hit points, stored separately from MaxHP; this class keeps no rule tying the
        /// two values together.
        /// </summary>
        public int InitialHP { get; set; }
        public bool ShowHP { get; set; }

        // ======== 状态信息 ========
        // 初始状态
        public LineCellState InitialState { get; set; }

        // 是否在合成时可移动
        public bool Moveable { get; set; }
        // 连兑方式
        public LineCellConnectMethod ConnectMethod { get; set; }

        // 死亡特效
        public string DeathEffect { get; set; }

        // 所有状态配置
        public LineCellStateConfig[] States { get; set; }
        // 阅后即焚卡牌状态组合配置
        public bool CustomCard => States != null && States.Length > 0;

        // 被消除后重生物体名称
        public string RebornDefineName { get; set; }
        // 被消除后重生数量
        public int RebornCount { get; set; }
        // 被消除后重生延时毫秒数
        public int RebornDelay { get; set; }

        //物体耗尽时产物生物名称
        public string SpawnDefineName { get; set; }
        //产物生物数量
        public int SpawnCount { get; set; }
        //产物生物生成间隔时间毫秒数
        public int SpawnDuration { get; set; }

        //充能时间毫秒数
        public int SpeedUpTime { get; set; }

        public int RestoreHPInterval { get; set; }

        //掉落技能名
        public string[] DropSkills { get; set; }
        // 是否可释放
        public bool EnabledAdvancePresent { get; set; }
        /// <summary>
        /// AddBattleDuration and AddCoin are plain integers with no range check here, so zero or
        /// negative values are kept as they are.
        /// </summary>
        public int AddBattleDuration { get; set; }
        public int AddCoin { get; set; }

        // 到达棋盘尾端后被cell消除。为null时不消失
        public string DestroyAfterClear { get; set; }

        // 成为下跌的单位
        public bool FallDownBlock { get; set; }

        // 重构伪装毫秒数。小于1则不生效
        public int RecoverDisguiseDelayMs { get; set; }

        //连接数量
        public int ConnectCount { get; set; }
    }
}
