using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    /// <summary>
    /// The local player's own data. It is registered with client sync, so its members and the
    /// entries of its collections are kept up to date by the server.
    /// </summary>
    [MessagePackObject]
    public class Player : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        private const int SecondsPerDay = 24 * 60 * 60;

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(1)]
        public int UserId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public PlayerType Type { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string NickName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public string HeadIcon { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public string HeadFrame { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public int Coin { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(7)]
        public int Diamond { get; set; }

        /// <summary>
        /// Client settings of the player, as JSON.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(8)]
        public string Settings { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(9)]
        public int LastMailId { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(10)]
        public StrKeySyncDictionary<MissionRecord> MissionRecords { get; set; }

        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(11)]
        public IntKeySyncDictionary<Mail> Mails { get; set; }

        // Key 12 is reserved: the formatter writes nil there and skips it on read.

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(13)]
        public StrKeySyncDictionary<AchievementRecord> AchievementRecords { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(14)]
        public int Score { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(15)]
        public int DivisionExp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(16)]
        public string Fashion { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(17)]
        public Sex Sex { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(18)]
        public int Age { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(19)]
        public string Signature { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(20)]
        public int FreeModifyTimesOfNickName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(21)]
        public string City { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(22)]
        public int MaxScore { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(23)]
        public int MaxDivisionExp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(24)]
        public int FunTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(25)]
        public int FunWinTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(26)]
        public int CompetitionTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(27)]
        public int CompetitionWinTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(28)]
        public int DivisionSeasonId { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(29)]
        public bool EnabledGeoLocation { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(30)]
        public int Power { get; set; }

        /// <summary>
        /// PVE level records by level name.
        /// </summary>
        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(31)]
        public StrKeySyncDictionary<PVELevelRecord> PVELevelRecords { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(32)]
        public string LastPVELevelName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(33)]
        public int TotalPVEStar { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(34)]
        public int SignedinDays { get; set; }

        /// <summary>
        /// One bit per day of the month (bit n for day n): set once that day's sign-in award is taken.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(35)]
        public int SignedinAwardStates { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(36)]
        public int DailyMissionPoint { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(37)]
        public int WeeklyMissionPoint { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(38)]
        public int DailyMissionPointAwardStates { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(39)]
        public int WeeklyMissionPointAwardStates { get; set; }

        /// <summary>
        /// Props by PropsRecord.Id.
        /// </summary>
        [DbSyncMember(SyncMemberType.LongKeyDictionary)]
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(40)]
        public LongKeySyncDictionary<PropsRecord> PropsRecords { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(41)]
        public StrKeySyncDictionary<Buff> Buffs { get; set; }

        /// <summary>
        /// Props cards by define name.
        /// </summary>
        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(42)]
        public StrKeySyncDictionary<PropsCard> PropsCards { get; set; }

        /// <summary>
        /// Props card suits by PropsCardSuit.Index.
        /// </summary>
        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(43)]
        public IntKeySyncDictionary<PropsCardSuit> PropsCardSuits { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(44)]
        public int CurrentPropsCardSuitIndex { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(45)]
        public int ChaseFreeDrawTimes { get; set; }

        /// <summary>
        /// Unix seconds; the next free chase draw is possible from then on.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(46)]
        public long ChaseFreeDrawCdExpiredTimestamp { get; set; }

        /// <summary>
        /// Message-board sends and likes by the receiving UserId.
        /// </summary>
        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(47)]
        public IntKeySyncDictionary<MessageBoardLimit> MessageBoardLimits { get; set; }

        [DbSyncMember(SyncMemberType.LongKeyDictionary)]
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(48)]
        public LongKeySyncDictionary<Box> Boxes { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(49)]
        public StrKeySyncDictionary<BoxLimit> BoxLimits { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(50)]
        public StrKeySyncDictionary<BoxAwardLimit> BoxAwardLimits { get; set; }

        [DbSyncMember(SyncMemberType.LongKeyDictionary)]
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(51)]
        public LongKeySyncDictionary<Photo> Photos { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(52)]
        public int LikePhotoCount { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(53)]
        public StrKeySyncDictionary<StockGoods> PassStockGoodses { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(54)]
        public int PassStockGoodsesFreeRefreshTimes { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(55)]
        public long ContestRegisterCdExpiredTimestamp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(56)]
        public int MonthlyAccCharge { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(57)]
        public int RemainingChaseDrawTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(58)]
        public int RemainingSmartDrawTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(59)]
        public int RemainingSpeedDrawTimes { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(60)]
        public int ContestPassiveCount { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(61)]
        public int ContestAbnormalCount { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(62)]
        public long ContestAbnormalExpiredTimestamp { get; set; }

        /// <summary>
        /// Unix seconds; 0 when the player never had VIP.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(63)]
        public long VipExpiredTimestamp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(64)]
        public int VipGrowth { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(65)]
        public bool IsOnceOpenPlayerVip { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(66)]
        public bool IsOnceOpenFamilyVip { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(67)]
        public bool HasVipDailyAward { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(68)]
        public bool HasVipWeeklyAward { get; set; }

        /// <summary>
        /// 0 when the player is in no family.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(69)]
        public long FamilyId { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(70)]
        public long JoinFamilyCdExpiredTimestamp { get; set; }

        /// <summary>
        /// Head frames by define name.
        /// </summary>
        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(71)]
        public StrKeySyncDictionary<HeadFrame> HeadFrames { get; set; }

        /// <summary>
        /// Disguises by define name.
        /// </summary>
        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(72)]
        public StrKeySyncDictionary<Disguise> Disguises { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(73)]
        public string LineCellFace { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(74)]
        public string LastPassedPVELevelName { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(75)]
        public int ContinuousLoseTimes { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(76)]
        public StrKeySyncDictionary<PersonalLineGridRace> PersonalLineGridRaces { get; set; }

        /// <summary>
        /// Invitations into families, by their SyncId.
        /// </summary>
        [DbSyncMember(SyncMemberType.LongKeyDictionary)]
        [ClientSyncMember(SyncMemberType.LongKeyDictionary)]
        [Key(77)]
        public LongKeySyncDictionary<FamilyJoinInvite> FamilyJoinInvites { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(78)]
        public StrKeySyncDictionary<ChapterCover> ChapterCovers { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(79)]
        public StrKeySyncDictionary<ChapterElement> ChapterElements { get; set; }

        /// <summary>
        /// Unix seconds; the next point of power is restored then.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(80)]
        public long RestorePowerExpiredTimestamp { get; set; }

        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(81)]
        public IntKeySyncDictionary<FriendPowerRecord> FriendPowerRecords { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(82)]
        public int LikeCount { get; set; }

        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(83)]
        public IntKeySyncDictionary<LikeLimit> LikeLimits { get; set; }

        /// <summary>
        /// One bit per accumulated sign-in award (bit n for award n): set once it is taken.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(84)]
        public int AccSignedinAwardStates { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(85)]
        public long CreateTimestamp { get; set; }

        /// <summary>
        /// Unix seconds.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(86)]
        public long LoginTimestamp { get; set; }

        /// <summary>
        /// Unix seconds when the guide was finished; 0 while it is not.
        /// </summary>
        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(87)]
        public long FinishGuideTimestamp { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(88)]
        public int VipDailyUpGrowth { get; set; }

        [DbSyncMember(SyncMemberType.StrKeyDictionary)]
        [ClientSyncMember(SyncMemberType.StrKeyDictionary)]
        [Key(89)]
        public StrKeySyncDictionary<GoodsLimit> GoodsLimits { get; set; }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(90)]
        public string SubscriptedGoods { get; set; }

        [DbSyncMember(SyncMemberType.IntKeyDictionary)]
        [ClientSyncMember(SyncMemberType.IntKeyDictionary)]
        [Key(91)]
        public IntKeySyncDictionary<Hint> Hints { get; set; }
        /// <summary>
        /// VIP until VipExpiredTimestamp, compared with the server clock.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsValidVip => VipExpiredTimestamp > ServerTimestamp.Instance.Now;

        /// <summary>
        /// Time left before the VIP expires, clamped at zero.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public TimeSpan TimeBeforeVipExpiration => TimeSpan.FromSeconds(Math.Max(0, VipExpiredTimestamp - ServerTimestamp.Instance.Now));

        /// <summary>
        /// True while the cooldown of the free chase draw runs.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool InChaseFreeDrawCd => ChaseFreeDrawCdExpiredTimestamp > ServerTimestamp.Instance.Now;

        /// <summary>
        /// Seconds left of the free chase draw cooldown, clamped at 0.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public long ChaseFreeDrawCdRemainingTime => Math.Max(0, ChaseFreeDrawCdExpiredTimestamp - ServerTimestamp.Instance.Now);

        /// <summary>
        /// True once Power reaches the restore cap (Misc.MaxRestorePower): power is no longer
        /// restored over time then.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsPowerFull => Power >= Singleton<ConfigManager>.Instance.Get<Misc>(ConfigConsts.Misc).MaxRestorePower;

        /// <summary>
        /// Seconds left before the next point of power is restored, clamped at 0.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public long RestorePowerRemainingTime => Math.Max(0, RestorePowerExpiredTimestamp - ServerTimestamp.Instance.Now);

        /// <summary>
        /// The day since the guide was finished, counted from 1 in periods of 24 hours from
        /// FinishGuideTimestamp: 1 during the first 24 hours, 2 during the next, and so on. 0 while
        /// the guide is not finished.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int FinishGuideForDay
        {
            get
            {
                if (FinishGuideTimestamp <= 0)
                {
                    return 0;
                }
                var elapsed = Math.Max(0, ServerTimestamp.Instance.Now - FinishGuideTimestamp);
                return (int)(elapsed / SecondsPerDay) + 1;
            }
        }

        /// <summary>
        /// Seconds left of the current FinishGuideForDay; 0 while the guide is not finished.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public long FinishGuideForDayRemainingTime
        {
            get
            {
                var day = FinishGuideForDay;
                if (day == 0)
                {
                    return 0;
                }
                return Math.Max(0, FinishGuideTimestamp + (long)day * SecondsPerDay - ServerTimestamp.Instance.Now);
            }
        }

        /// <summary>
        /// The number of PVE levels passed, that is levels recorded with at least one star.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int PassedPVELevelCount
        {
            get
            {
                var count = 0;
                if (PVELevelRecords != null)
                {
                    foreach (var record in PVELevelRecords.Values)
                    {
                        if (record.Star > 0)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Whether the sign-in award of the given day of the month was taken.
        /// </summary>
        public bool GetSignedinAwardState(int day)
        {
            return BitHelper.GetBit(SignedinAwardStates, day);
        }

        /// <summary>
        /// Whether the accumulated sign-in award at the given index was taken.
        /// </summary>
        public bool GetAccSignedinAwardState(int index)
        {
            return BitHelper.GetBit(AccSignedinAwardStates, index);
        }

        /// <summary>
        /// Whether the player owns the props card (its level is above the locked minimum).
        /// </summary>
        public bool IsUnlockedPropsCard(string defineName)
        {
            return defineName != null
                && PropsCards != null
                && PropsCards.TryGetValue(defineName, out var card)
                && card.IsOwned;
        }

        /// <summary>
        /// Whether the props card sits in one of the slots of the suit at suitIndex.
        /// </summary>
        public bool IsWearedPropsCard(string defineName, int suitIndex)
        {
            if (string.IsNullOrEmpty(defineName) || PropsCardSuits == null)
            {
                return false;
            }
            return PropsCardSuits.TryGetValue(suitIndex, out var suit) && suit.IndexOf(defineName) >= 0;
        }

        /// <summary>
        /// Whether the props card slot at index is open. A slot opens when one of the conditions of
        /// its row in PropsCardSlotUnlockConditions.json is met: the best score reached, the best
        /// division reached, or (when VipLevel is 0 or more) a valid VIP of that level. A slot with
        /// no row is open; an index outside the suit is not.
        /// </summary>
        public bool IsUnlockedPropsCardSlot(int index)
        {
            if (index < 0 || index >= GameConsts.MaxPropsCardSuitSlotCount)
            {
                return false;
            }
            var conditions = Singleton<ConfigManager>.Instance.Get<PropsCardSlotUnlockCondition[]>(ConfigConsts.PropsCardSlotUnlockConditions);
            if (conditions == null || index >= conditions.Length || conditions[index] == null)
            {
                return true;
            }
            var condition = conditions[index];
            if (MaxScore >= condition.Score || MaxDivisionExp >= condition.DivisionExp)
            {
                return true;
            }
            return condition.VipLevel > -1
                && IsValidVip
                && Singleton<VipLevelManager>.Instance.GetItem(VipGrowth).Level >= condition.VipLevel;
        }

        /// <summary>
        /// Total message-board sends of the player, over every receiver.
        /// </summary>
        public int GetMessageBoardTotalSentTimes()
        {
            var total = 0;
            if (MessageBoardLimits != null)
            {
                foreach (var limit in MessageBoardLimits.Values)
                {
                    total += limit.SentTimes;
                }
            }
            return total;
        }

        public int GetMailCountByState(MailState state)
        {
            var count = 0;
            if (Mails != null)
            {
                foreach (var mail in Mails.Values)
                {
                    if (mail.State == state)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// The player's record of the props named defineName, or null when the player has none.
        /// </summary>
        public PropsRecord GetPropsRecord(string defineName)
        {
            if (PropsRecords != null)
            {
                foreach (var record in PropsRecords.Values)
                {
                    if (record.DefineName == defineName)
                    {
                        return record;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the player already liked the player userId.
        /// </summary>
        public bool HasLiked(int userId)
        {
            if (LikeLimits != null)
            {
                foreach (var limit in LikeLimits.Values)
                {
                    if (limit.TargetId == userId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public Player()
        {
            MissionRecords = new StrKeySyncDictionary<MissionRecord>();
            Mails = new IntKeySyncDictionary<Mail>();
            AchievementRecords = new StrKeySyncDictionary<AchievementRecord>();
            PVELevelRecords = new StrKeySyncDictionary<PVELevelRecord>();
            PropsRecords = new LongKeySyncDictionary<PropsRecord>();
            Buffs = new StrKeySyncDictionary<Buff>();
            PropsCards = new StrKeySyncDictionary<PropsCard>();
            PropsCardSuits = new IntKeySyncDictionary<PropsCardSuit>();
            MessageBoardLimits = new IntKeySyncDictionary<MessageBoardLimit>();
            Boxes = new LongKeySyncDictionary<Box>();
            BoxLimits = new StrKeySyncDictionary<BoxLimit>();
            BoxAwardLimits = new StrKeySyncDictionary<BoxAwardLimit>();
            Photos = new LongKeySyncDictionary<Photo>();
            PassStockGoodses = new StrKeySyncDictionary<StockGoods>();
            HeadFrames = new StrKeySyncDictionary<HeadFrame>();
            Disguises = new StrKeySyncDictionary<Disguise>();
            PersonalLineGridRaces = new StrKeySyncDictionary<PersonalLineGridRace>();
            FamilyJoinInvites = new LongKeySyncDictionary<FamilyJoinInvite>();
            ChapterCovers = new StrKeySyncDictionary<ChapterCover>();
            ChapterElements = new StrKeySyncDictionary<ChapterElement>();
            FriendPowerRecords = new IntKeySyncDictionary<FriendPowerRecord>();
            LikeLimits = new IntKeySyncDictionary<LikeLimit>();
            GoodsLimits = new StrKeySyncDictionary<GoodsLimit>();
            Hints = new IntKeySyncDictionary<Hint>();
        }
    }
}
