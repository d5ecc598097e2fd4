/*
 * Holds a flat set of tunable values and has no behavior of its own. The values are integer
 * limits, costs, cooldowns and counters, a few award and default asset names stored as strings,
 * time windows as a RangeTimeSpan array, and three tables keyed by StockGoodsType. Every member is
 * an auto-property with a public setter, so a serializer can fill any subset. Members left unset
 * stay 0 if they are ints and null if they are strings, arrays or dictionaries.
 */
using System.Collections.Generic;

namespace Models
{
    public class Misc
    {        
		public int ScoreOfModifySignature { get; set; }
		public int DivisionExpOfModifySignature { get; set; }
		public int DiamondOfModifyNickName { get; set; }
		public int MaxFriendCount { get; set; }
		public int MaxAddFriendCount { get; set; }
		public int MaxBlockCount { get; set; }
		public int ScoreOfSendChatToWorld { get; set; }
		public int CdOfSendChatToWorld { get; set; }
		public int ComplainCd { get; set; }
		public int ScoreOfScoreRanks { get; set; }
		public int DivisionExpOfDivisionRanks { get; set; }
		public int ScoreOfMatchFight { get; set; }
        /// <summary>
        /// RangeTimeSpan is tested elsewhere in this code by the hour, minute and second of the
        /// current time (see MissionDefine.InTimeRange); a null array here holds no ranges at all.
        /// </summary>
        public RangeTimeSpan[] UnderageCannotLoginTimeRanges { get; set; }
        public int AntiAddictionWarningAheadTime { get; set; }
		public int MaxRestorePower { get; set; }
		public int RestorePowerDelta { get; set; }
		public int RestorePowerInternal { get; set; }
		public int PVECostPower { get; set; }
		public int MaxChaseFreeDrawTimes { get; set; }
		public int ChaseFreeDrawCd { get; set; }
		public int MaxGetMessageBoardItemCount { get; set; }
		public int MaxMessageBoardTotalSentTimes { get; set; }
		public int MaxMessageBoardEveryoneSentTimes { get; set; }
		public int MaxMessageBoardTotalLikeCount { get; set; }
		public int MaxMessageBoardEveryoneLikeCount { get; set; }
        public int ChongLieJinShouDuration { get; set; }
		public int MaxPhotoCount { get; set; }
		public int MaxLikePhotoCount { get; set; }
		public int ScoreOfAddPhoto { get; set; }
        /// <summary>
        /// These three tables share the StockGoodsType key but are separate dictionaries, so a type
        /// can be present in one and absent from another; indexing any of them with a missing type
        /// throws KeyNotFoundException.
        /// </summary>
        public Dictionary<StockGoodsType, int> MaxStockGoodsCounts { get; set; }
        public Dictionary<StockGoodsType, int> RefreshStockGoodsesCosts { get; set; }
        public Dictionary<StockGoodsType, int> MaxStockGoodsesFreeRefreshTimes { get; set; }
		public int ContestReadyTime { get; set; }
		public int ContestRegisterCd { get; set; }
		public int NextRoundContestDelayTime { get; set; }
		public int ContestPassiveThreshold { get; set; }
		public int ContestMaxAFKSeconds { get; set; }
		public int MaxChaseDrawTimes { get; set; }
		public int MaxSmartDrawTimes { get; set; }
		public int MaxSpeedDrawTimes { get; set; }
		public int MaxContestPresent { get; set; }
        public int VipMonthlyDownGrowth { get; set; }
		/// <summary>
		/// These four award members are plain strings; nothing in this class parses or checks them.
		/// </summary>
		public string OpenPlayerVipAward { get; set; }
		public string FirstOpenPlayerVipAward { get; set; }
		public string OpenFamilyVipAward { get; set; }
		public string FirstOpenFamilyVipAward { get; set; }
        public int CreateOrJoinFamilyCondition { get; set; }
		public int CreateFamilyCost { get; set; }
		public int JoinFamilyCd { get; set; }
		public int MaxFamilyLogDays { get; set; }
		public int MaxFamilyJoinRequestCount { get; set; }
		public int MaxFamilyJoinInviteCount { get; set; }
		public int MaxFamilyLogCount { get; set; }
		public string DefaultHeadFrame { get; set; }
		public string DefaultLineCellFace { get; set; }
		public int UnlockedOpenUnitDuration { get; set; }
		public int MaxGivePowerToFriendTimes { get; set; }
		public int AddFriendIntimacyByLike { get; set; }
		public int AddFriendIntimacyByPVP { get; set; }
		public int AddFriendIntimacyByPlayerChatEveryday { get; set; }
		public int AddFriendIntimacyByPlayerChatContinuedEveryday { get; set; }
		public int MaxPlayerChatTimeQueueSize { get; set; }
		public int MaxDailyAddFriendIntimacy { get; set; }
        /// <summary>
        /// Keyed by Sex, so a lookup for a sex with no entry fails, and the whole dictionary is
        /// null unless the loaded data sets it.
        /// </summary>
        public Dictionary<Sex, string> DefaultRoles { get; set; }
		public string PVESpriteAtlas { get; set; }
    }
}
