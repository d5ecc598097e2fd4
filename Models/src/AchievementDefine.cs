using Common;

namespace Models
{
    /// <summary>
    /// Achievement definition loaded from AchievementDefines.json; Order sorts entries and
    /// MaxProgress is the progress count needed to complete.
    /// </summary>
    [DefineAttribute("AchievementDefines.json")]
    public class AchievementDefine : Common.Define
    {
        /// <summary>
        /// 获取描述
        /// </summary>
        public string ObtainingDescription { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 勋章图标
        /// </summary>
        public string MedalIcon { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public AchievementType Type { get; set; }

        /// <summary>
        /// 最大进度
        /// </summary>
        public int MaxProgress { get; set; }

        /// <summary>
        /// 组名
        /// </summary>
        public string ParentAchievement { get; set; }

        /// <summary>
        /// 奖励
        /// </summary>
        public string[] Awards { get; set; }

        /// <summary>
        /// 关卡名字
        /// </summary>
        public string PVEChapterName { get; set; }

        /// <summary>
        /// 期望排位
        /// </summary>
        public int RankPlace { get; set; }

        /// <summary>
        /// 棋盘布局文件
        /// </summary>
        public string LineGridFile { get; set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public int Duration { get; set; }
    }
}
