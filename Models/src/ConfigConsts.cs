/*
 * Holds the JSON configuration table file names as compile-time string constants, so every place
 * that loads or names a table shares one spelling.
 */
namespace Models
{
    /// <summary>
    /// Being const, each value is copied into referencing assemblies at build time, so changing a
    /// name requires rebuilding them all, not just this one.
    /// </summary>
    public static class ConfigConsts
    {
        /// <summary>
        /// Each value is a bare file name ending in .json with no directory part; changing one here
        /// must match the file actually shipped.
        /// </summary>
        public const string ErrorCode = "ErrorCode.json";
        public const string Maps = "Maps.json";
        public const string Misc = "Misc.json";
        public const string FirstNames = "FirstNames.json";
        public const string LastNames = "LastNames.json";
        public const string HeadIcons = "HeadIcons.json";
        public const string PlayerLevelLibrary = "PlayerLevelLibrary.json";
        public const string FriendEvolutions = "FriendEvolutions.json";
        public const string FriendPhylogenyMatrix = "FriendPhylogenyMatrix.json";
        public const string RoomSchemes = "RoomSchemes.json";
        public const string ScoreTable = "ScoreTable.json";
        public const string DivisionTable = "DivisionTable.json";
        public const string DivisionNames = "DivisionNames.json";
        public const string DivisionLevelNames = "DivisionLevelNames.json";
        public const string IllegalKeywords = "IllegalKeywords.json";
        public const string ChatPhrases = "ChatPhrases.json";
        public const string EmojiPlaceholder = "EmojiPlaceholder.json";
        public const string PVEChapters = "PVEChapters.json";
        public const string PVELevels = "PVELevels.json";
        public const string SignedinAwards = "SignedinAwards.json";
        /// <summary>
        /// AccSignedinAwards is a separate file from SignedinAwards; the two constants differ only
        /// by the Acc prefix.
        /// </summary>
        public const string AccSignedinAwards = "AccSignedinAwards.json";
        public const string DailyMissionPointAwards = "DailyMissionPointAwards.json";
        public const string WeeklyMissionPointAwards = "WeeklyMissionPointAwards.json";
        public const string PropsCardLevelTable = "PropsCardLevelTable.json";
        public const string PropsPackageDrawings = "PropsPackageDrawings.json";
        public const string PropsCardSlotUnlockConditions = "PropsCardSlotUnlockConditions.json";
        public const string LineGridRanges = "LineGridRanges.json";
        public const string VipLevelTable = "VipLevelTable.json";
        public const string FamilyLevelTable = "FamilyLevelTable.json";
        public const string FamilyIdentityDisplayName = "FamilyIdentityDisplayName.json";
        /// <summary>
        /// GuideName and LineCellFieldGuidesName carry a Name suffix unlike their neighbours, yet
        /// hold file names in the same way.
        /// </summary>
        public const string GuideName = "Guide.json";
        public const string LineCellFieldGuidesName = "LineCellFieldGuides.json";
        /// <summary>
        /// The two difficulty tables are prefixed with Fun and Competition, the same words as two
        /// GameMode members.
        /// </summary>
        public const string FunLineGridFileDifficulties = "FunLineGridFileDifficulties.json";
        public const string CompetitionLineGridFileDifficulties = "CompetitionLineGridFileDifficulties.json";
        public const string Language = "Language.json";
        public const string MailTemplates = "MailTemplates.json";
        public const string PveLineCellSpawners = "PveLineCellSpawners.json";
        public const string PveLevelsPassTargets = "PveLevelsPassTargets.json";
        public const string WelcomingSpeeches = "WelcomingSpeeches.json";
        public const string StoryLines = "StoryLines.json";
        public const string IntimacyLevelTable = "IntimacyLevelTable.json";
        public const string VipUpPreviewTable = "VipUpPreviewTable.json";
    }
}
