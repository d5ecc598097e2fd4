/*
 * Plain data describing one guide: fields for its mission, a preceding guide and a guide to show,
 * views to open, close or restore when the mission finishes, completion and reporting flags, and
 * its steps. It has no logic of its own.
 */
namespace GuideModel
{
    public class Guide
    {
        // 配合资源
        public const string PVP_Mode = "PVP_Mode";
        public const string PVE_Level = "PVE_Level";

        // 社交
        public const string Friend_Guide = nameof(Friend_Guide);
        public const string Lobby_Function = nameof(Lobby_Function);

        // 用于存储引导步骤的描述或备注，在开发时用以查看引导的用意，在游戏运行时不会实际使用
        public string Description { get; set; }
        public string MissionName { get; set; }
        public string PreGuideName { get; set; }
        public string ShowGuideName { get; set; }
        public string OpenViewOnMissionFinish { get; set; }
        /// <summary>
        /// This property has no initializer, so it stays null until assigned; the same holds for
        /// Steps.
        /// </summary>
        public string[] CloseViewsOnMissionFinish { get; set; }
        public string RestoreView { get; set; }
        public bool CompleteAtInit { get; set; }
        public bool CompleteAtStart { get; set; }
        public bool CompleteOnMissionFinish { get; set; }
        public bool ReportAfterMissionFinish { get; set; }
        public string ReportAfterMissionName { get; set; }
        public bool OldHandSkip { get; set; }
        public GuideStep[] Steps { get; set; }
    }
}
