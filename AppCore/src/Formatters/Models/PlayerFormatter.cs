/*
 * Converts Player objects to and from MessagePack as an array of 92 elements in fixed positions,
 * where a member's meaning comes from its index rather than from a key. Serialize writes the
 * members in a fixed order, and Deserialize reads them back by switching on the running index, so
 * both methods must keep the same mapping from index to member. Strings, enums and the sync
 * dictionaries go through formatters looked up from options.Resolver, while integers, longs and
 * booleans are written and read directly. A null Player is written as MessagePack nil and read
 * back as null.
 */
using Common;
using MessagePack;
using MessagePack.Formatters;
using Models;
using System;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// The formatter holds no fields, so nothing carries over between calls and one instance can
    /// serve any number of Serialize and Deserialize calls. A member added to Player is not sent
    /// unless it gets an index in both methods below.
    /// </summary>
    public sealed class PlayerFormatter : IMessagePackFormatter<Player>
    {
        /// <summary>
        /// Writes value as a MessagePack array whose element at position n is one Player member.
        /// The order of the calls below is the wire format itself: swapping any two lines changes
        /// which member a reader assigns each value to, even though the code still compiles.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, Player value, MessagePackSerializerOptions options)
        {
            // The resolver is fetched once and reused for every nested member below. Each
            // GetFormatterWithVerify call throws if the resolver has no formatter for the
            // requested type, so a missing registration shows up as an exception rather than as a
            // partly written array.
            var formatterResolver = options.Resolver;

            // A null Player becomes a single nil token instead of an array. Deserialize checks for
            // that token first and returns null, so null survives a round trip.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            // The header count must equal the number of elements written after it: indices 0
            // through 91 make 92. If a member is added without raising this number, or the number
            // is raised without writing a value, the array no longer matches its header, and a
            // reader either consumes the following bytes as part of it or ends it early.
            writer.WriteArrayHeader(92);
            // Index 0. Integer members go straight to the writer, which picks the shortest
            // MessagePack integer encoding for each value: a small value such as 5 takes one byte,
            // while a long that needs all 64 bits takes nine.
            writer.Write(value.SyncId);
            // Index 1, read back in Deserialize with ReadInt32.
            writer.Write(value.UserId);
            // Index 2. The enum goes through the resolver rather than a direct Write, so its
            // encoding depends on the enum formatter that the resolver supplies; Deserialize reads
            // index 2 through the same lookup, which keeps both sides matched.
            formatterResolver.GetFormatterWithVerify<PlayerType>().Serialize(ref writer, value.Type, options);
            // Indices 3 to 5. The resolver's string formatter writes nil for a null string, so a
            // missing string still takes exactly one element and does not shift the indices that
            // follow.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Indices 6 and 7, both read back with ReadInt32.
            writer.Write(value.Coin);
            writer.Write(value.Diamond);
            // Index 8 is a string element and index 9 an integer; the mix of strings and integers
            // here shows that position alone, not type, tells a reader which member an element
            // belongs to.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Settings, options);
            writer.Write(value.LastMailId);
            // Index 10. Each collection member goes to the formatter for its exact generic type,
            // so every distinct sync dictionary type used below, such as
            // StrKeySyncDictionary<MissionRecord> and IntKeySyncDictionary<Mail>, needs its own
            // formatter reachable from the resolver, or the call throws.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<MissionRecord>>().Serialize(ref writer, value.MissionRecords, options);
            // Index 11, the last element before the placeholder.
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<Mail>>().Serialize(ref writer, value.Mails, options);
            // Index 12 is written as nil and carries no Player member. Deserialize has no case 12,
            // so its default branch skips this element. The placeholder holds every later member
            // at its index: removing this line would move AchievementRecords and everything after
            // it down by one, and they would no longer match the indices Deserialize reads.
            writer.WriteNil();
            // Index 13, the first member after the nil placeholder.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<AchievementRecord>>().Serialize(ref writer, value.AchievementRecords, options);
            writer.Write(value.Score);
            writer.Write(value.DivisionExp);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            // Index 17, the second enum written through the resolver, with the same matching rule
            // as index 2.
            formatterResolver.GetFormatterWithVerify<Sex>().Serialize(ref writer, value.Sex, options);
            // Indices 18 to 20 alternate between integer, string and integer; Deserialize must use
            // the matching reader for each, because an integer reader cannot consume a string
            // token.
            writer.Write(value.Age);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Signature, options);
            writer.Write(value.FreeModifyTimesOfNickName);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.City, options);
            writer.Write(value.MaxScore);
            writer.Write(value.MaxDivisionExp);
            writer.Write(value.FunTimes);
            writer.Write(value.FunWinTimes);
            writer.Write(value.CompetitionTimes);
            writer.Write(value.CompetitionWinTimes);
            writer.Write(value.DivisionSeasonId);
            // Index 29. A boolean is a single MessagePack true or false token, read back with
            // ReadBoolean.
            writer.Write(value.EnabledGeoLocation);
            // Index 30.
            writer.Write(value.Power);
            // Index 31. From here on, dictionaries and primitives alternate, so it helps to count
            // from a known anchor when checking against Deserialize: PVELevelRecords is 31,
            // PropsRecords 40, Boxes 48, HeadFrames 71 and Hints 91.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PVELevelRecord>>().Serialize(ref writer, value.PVELevelRecords, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LastPVELevelName, options);
            writer.Write(value.TotalPVEStar);
            // Indices 34 to 39 are six consecutive integers, each read back with ReadInt32 in the
            // same order.
            writer.Write(value.SignedinDays);
            writer.Write(value.SignedinAwardStates);
            writer.Write(value.DailyMissionPoint);
            writer.Write(value.WeeklyMissionPoint);
            writer.Write(value.DailyMissionPointAwardStates);
            writer.Write(value.WeeklyMissionPointAwardStates);
            // Index 40, the first dictionary here whose formatter is looked up for a
            // LongKeySyncDictionary type.
            formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<PropsRecord>>().Serialize(ref writer, value.PropsRecords, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<Buff>>().Serialize(ref writer, value.Buffs, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PropsCard>>().Serialize(ref writer, value.PropsCards, options);
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<PropsCardSuit>>().Serialize(ref writer, value.PropsCardSuits, options);
            // Index 44, an integer written between two dictionary elements.
            writer.Write(value.CurrentPropsCardSuitIndex);
            writer.Write(value.ChaseFreeDrawTimes);
            // Index 46. Long members use the same integer path as int ones and are read back with
            // ReadInt64, which accepts whatever short form the writer chose.
            writer.Write(value.ChaseFreeDrawCdExpiredTimestamp);
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<MessageBoardLimit>>().Serialize(ref writer, value.MessageBoardLimits, options);
            formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<Box>>().Serialize(ref writer, value.Boxes, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<BoxLimit>>().Serialize(ref writer, value.BoxLimits, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<BoxAwardLimit>>().Serialize(ref writer, value.BoxAwardLimits, options);
            formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<Photo>>().Serialize(ref writer, value.Photos, options);
            // Index 52.
            writer.Write(value.LikePhotoCount);
            // Index 53.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<StockGoods>>().Serialize(ref writer, value.PassStockGoodses, options);
            writer.Write(value.PassStockGoodsesFreeRefreshTimes);
            writer.Write(value.ContestRegisterCdExpiredTimestamp);
            writer.Write(value.MonthlyAccCharge);
            writer.Write(value.RemainingChaseDrawTimes);
            writer.Write(value.RemainingSmartDrawTimes);
            writer.Write(value.RemainingSpeedDrawTimes);
            writer.Write(value.ContestPassiveCount);
            writer.Write(value.ContestAbnormalCount);
            writer.Write(value.ContestAbnormalExpiredTimestamp);
            writer.Write(value.VipExpiredTimestamp);
            writer.Write(value.VipGrowth);
            // Indices 65 to 68 are four consecutive booleans.
            writer.Write(value.IsOnceOpenPlayerVip);
            writer.Write(value.IsOnceOpenFamilyVip);
            writer.Write(value.HasVipDailyAward);
            writer.Write(value.HasVipWeeklyAward);
            // Index 69, a long, followed by another long at 70.
            writer.Write(value.FamilyId);
            writer.Write(value.JoinFamilyCdExpiredTimestamp);
            // Index 71.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<HeadFrame>>().Serialize(ref writer, value.HeadFrames, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<Disguise>>().Serialize(ref writer, value.Disguises, options);
            // Indices 73 and 74 are strings, so a null value in either is written as nil and keeps
            // the count unchanged.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LineCellFace, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LastPassedPVELevelName, options);
            writer.Write(value.ContinuousLoseTimes);
            // Index 76.
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PersonalLineGridRace>>().Serialize(ref writer, value.PersonalLineGridRaces, options);
            formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<FamilyJoinInvite>>().Serialize(ref writer, value.FamilyJoinInvites, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<ChapterCover>>().Serialize(ref writer, value.ChapterCovers, options);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<ChapterElement>>().Serialize(ref writer, value.ChapterElements, options);
            writer.Write(value.RestorePowerExpiredTimestamp);
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<FriendPowerRecord>>().Serialize(ref writer, value.FriendPowerRecords, options);
            // Index 82, an integer between two IntKeySyncDictionary elements at 81 and 83.
            writer.Write(value.LikeCount);
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<LikeLimit>>().Serialize(ref writer, value.LikeLimits, options);
            writer.Write(value.AccSignedinAwardStates);
            // Indices 85 to 87, all longs read back with ReadInt64.
            writer.Write(value.CreateTimestamp);
            writer.Write(value.LoginTimestamp);
            writer.Write(value.FinishGuideTimestamp);
            writer.Write(value.VipDailyUpGrowth);
            formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<GoodsLimit>>().Serialize(ref writer, value.GoodsLimits, options);
            // Index 90.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SubscriptedGoods, options);
            // Index 91, the last element and the 92nd in the array, which matches the header. A
            // member added after this line, with the header count raised by one for each, leaves
            // every existing index unchanged; Deserialize here already skips indices above 91 in
            // longer arrays.
            formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<Hint>>().Serialize(ref writer, value.Hints, options);
        }

        /// <summary>
        /// Rebuilds a Player from the array layout that Serialize writes. It accepts arrays of any
        /// length: elements past index 91 are skipped, and members whose index lies beyond the
        /// array's length keep their default values. For example, a 20-element array fills indices
        /// 0 to 19, up to Signature, and leaves FreeModifyTimesOfNickName at 0, City null and every
        /// later dictionary null.
        /// </summary>
        public Player Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Looked up once and reused for every nested member read in the loop.
            var formatterResolver = options.Resolver;
            // A nil token in place of the array means a null Player was written. TryReadNil
            // consumes the token only when it is nil, so for any other value the reader is still
            // positioned at the array header.
            if (reader.TryReadNil())
            {
                return null;
            }

            // The declared element count drives the loop. ReadArrayHeader throws if the next token
            // is not an array header, so a Player encoded in any other shape, such as a map, is
            // rejected here.
            var length = reader.ReadArrayHeader();
            // Each member is staged in a local set to its type's default, so members missing from
            // a shorter array end up as 0, false or null on the result. Nothing is assigned to the
            // Player until the whole array has been read.
            var syncId = default(long);
            var userId = default(int);
            var type = default(PlayerType);
            var nickName = default(string);
            var headIcon = default(string);
            var headFrame = default(string);
            var coin = default(int);
            var diamond = default(int);
            var settings = default(string);
            var lastMailId = default(int);
            var missionRecords = default(StrKeySyncDictionary<MissionRecord>);
            var mails = default(IntKeySyncDictionary<Mail>);
            var achievementRecords = default(StrKeySyncDictionary<AchievementRecord>);
            var score = default(int);
            var divisionExp = default(int);
            var fashion = default(string);
            var sex = default(Sex);
            var age = default(int);
            var signature = default(string);
            var freeModifyTimesOfNickName = default(int);
            var city = default(string);
            var maxScore = default(int);
            var maxDivisionExp = default(int);
            var funTimes = default(int);
            var funWinTimes = default(int);
            var competitionTimes = default(int);
            var competitionWinTimes = default(int);
            var divisionSeasonId = default(int);
            var enabledGeoLocation = default(bool);
            var power = default(int);
            var pveLevelRecords = default(StrKeySyncDictionary<PVELevelRecord>);
            var lastPVELevelName = default(string);
            var totalPVEStar = default(int);
            var signedinDays = default(int);
            var signedinAwardStates = default(int);
            var dailyMissionPoint = default(int);
            var weeklyMissionPoint = default(int);
            var dailyMissionPointAwardStates = default(int);
            var weeklyMissionPointAwardStates = default(int);
            var propsRecords = default(LongKeySyncDictionary<PropsRecord>);
            var buffs = default(StrKeySyncDictionary<Buff>);
            var propsCards = default(StrKeySyncDictionary<PropsCard>);
            var propsCardSuits = default(IntKeySyncDictionary<PropsCardSuit>);
            var currentPropsCardSuitIndex = default(int);
            var chaseFreeDrawTimes = default(int);
            var chaseFreeDrawCdExpiredTimestamp = default(long);
            var messageBoardLimits = default(IntKeySyncDictionary<MessageBoardLimit>);
            var boxes = default(LongKeySyncDictionary<Box>);
            var boxLimits = default(StrKeySyncDictionary<BoxLimit>);
            var boxAwardLimits = default(StrKeySyncDictionary<BoxAwardLimit>);
            var photos = default(LongKeySyncDictionary<Photo>);
            var likePhotoCount = default(int);
            var passStockGoodses = default(StrKeySyncDictionary<StockGoods>);
            var passStockGoodsesFreeRefreshTimes = default(int);
            var contestRegisterCdExpiredTimestamp = default(long);
            var monthlyAccCharge = default(int);
            var remainingChaseDrawTimes = default(int);
            var remainingSmartDrawTimes = default(int);
            var remainingSpeedDrawTimes = default(int);
            var contestPassiveCount = default(int);
            var contestAbnormalCount = default(int);
            var contestAbnormalExpiredTimestamp = default(long);
            var vipExpiredTimestamp = default(long);
            var vipGrowth = default(int);
            var isOnceOpenPlayerVip = default(bool);
            var isOnceOpenFamilyVip = default(bool);
            var hasVipDailyAward = default(bool);
            var hasVipWeeklyAward = default(bool);
            var familyId = default(long);
            var joinFamilyCdExpiredTimestamp = default(long);
            var headFrames = default(StrKeySyncDictionary<HeadFrame>);
            var disguises = default(StrKeySyncDictionary<Disguise>);
            var lineCellFace = default(string);
            var lastPassedPVELevelName = default(string);
            var continuousLoseTimes = default(int);
            var personalLineGridRaces = default(StrKeySyncDictionary<PersonalLineGridRace>);
            var familyJoinInvites = default(LongKeySyncDictionary<FamilyJoinInvite>);
            var chapterCovers = default(StrKeySyncDictionary<ChapterCover>);
            var chapterElements = default(StrKeySyncDictionary<ChapterElement>);
            var restorePowerExpiredTimestamp = default(long);
            var friendPowerRecords = default(IntKeySyncDictionary<FriendPowerRecord>);
            var likeCount = default(int);
            var likeLimits = default(IntKeySyncDictionary<LikeLimit>);
            var accSignedinAwardStates = default(int);
            var createTimestamp = default(long);
            var loginTimestamp = default(long);
            var finishGuideTimestamp = default(long);
            var vipDailyUpGrowth = default(int);
            var goodsLimits = default(StrKeySyncDictionary<GoodsLimit>);
            var subscriptedGoods = default(string);
            // Declared in the same order as the write calls in Serialize, which makes it easier to
            // check the case labels against them.
            var hints = default(IntKeySyncDictionary<Hint>);

            // Each pass must consume exactly one element, skipped ones included. Otherwise the
            // reader drifts, and every later index is read from the wrong bytes.
            for (var i = 0; i < length; i++)
            {
                // The case labels mirror the write order in Serialize one for one. Changing an
                // index on only one side either puts a value in the wrong member or throws,
                // because the reader meets a token of a different type than it expects.
                switch (i)
                {
                    case 0:
                        // ReadInt64 accepts any MessagePack integer encoding, so a value that the
                        // writer stored in a shorter form comes back unchanged.
                        syncId = reader.ReadInt64();
                        break;
                    case 1:
                        // ReadInt32 also accepts any integer encoding, but it throws if the stored
                        // number does not fit in an int.
                        userId = reader.ReadInt32();
                        break;
                    case 2:
                        // Index 2 is read through the same resolver lookup for the enum that
                        // Serialize used.
                        type = formatterResolver.GetFormatterWithVerify<PlayerType>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        // The string formatter returns null for a nil token, which is how a null
                        // string written by Serialize comes back.
                        nickName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        headIcon = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        headFrame = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        coin = reader.ReadInt32();
                        break;
                    case 7:
                        diamond = reader.ReadInt32();
                        break;
                    case 8:
                        settings = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 9:
                        lastMailId = reader.ReadInt32();
                        break;
                    case 10:
                        // Dictionaries are read by the formatter for the same generic type that
                        // Serialize used, so both sides agree on the nested layout.
                        missionRecords = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<MissionRecord>>().Deserialize(ref reader, options);
                        break;
                    case 11:
                        mails = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<Mail>>().Deserialize(ref reader, options);
                        break;
                    // There is no case 12: the nil placeholder written at index 12 falls through
                    // to the default branch and is skipped, and reading continues at 13.
                    case 13:
                        achievementRecords = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<AchievementRecord>>().Deserialize(ref reader, options);
                        break;
                    case 14:
                        score = reader.ReadInt32();
                        break;
                    case 15:
                        divisionExp = reader.ReadInt32();
                        break;
                    case 16:
                        fashion = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 17:
                        // Index 17, the second enum, read through the resolver as in Serialize.
                        sex = formatterResolver.GetFormatterWithVerify<Sex>().Deserialize(ref reader, options);
                        break;
                    case 18:
                        age = reader.ReadInt32();
                        break;
                    case 19:
                        signature = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 20:
                        freeModifyTimesOfNickName = reader.ReadInt32();
                        break;
                    case 21:
                        city = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 22:
                        maxScore = reader.ReadInt32();
                        break;
                    case 23:
                        maxDivisionExp = reader.ReadInt32();
                        break;
                    case 24:
                        funTimes = reader.ReadInt32();
                        break;
                    case 25:
                        funWinTimes = reader.ReadInt32();
                        break;
                    case 26:
                        competitionTimes = reader.ReadInt32();
                        break;
                    case 27:
                        competitionWinTimes = reader.ReadInt32();
                        break;
                    case 28:
                        divisionSeasonId = reader.ReadInt32();
                        break;
                    case 29:
                        // Index 29. ReadBoolean expects a true or false token at this position.
                        enabledGeoLocation = reader.ReadBoolean();
                        break;
                    case 30:
                        power = reader.ReadInt32();
                        break;
                    case 31:
                        pveLevelRecords = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PVELevelRecord>>().Deserialize(ref reader, options);
                        break;
                    case 32:
                        lastPVELevelName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 33:
                        totalPVEStar = reader.ReadInt32();
                        break;
                    case 34:
                        signedinDays = reader.ReadInt32();
                        break;
                    case 35:
                        signedinAwardStates = reader.ReadInt32();
                        break;
                    case 36:
                        dailyMissionPoint = reader.ReadInt32();
                        break;
                    case 37:
                        weeklyMissionPoint = reader.ReadInt32();
                        break;
                    case 38:
                        dailyMissionPointAwardStates = reader.ReadInt32();
                        break;
                    case 39:
                        weeklyMissionPointAwardStates = reader.ReadInt32();
                        break;
                    case 40:
                        // Index 40; the long-keyed dictionary formatter comes from the resolver,
                        // as it does when writing.
                        propsRecords = formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<PropsRecord>>().Deserialize(ref reader, options);
                        break;
                    case 41:
                        buffs = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<Buff>>().Deserialize(ref reader, options);
                        break;
                    case 42:
                        propsCards = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PropsCard>>().Deserialize(ref reader, options);
                        break;
                    case 43:
                        propsCardSuits = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<PropsCardSuit>>().Deserialize(ref reader, options);
                        break;
                    case 44:
                        currentPropsCardSuitIndex = reader.ReadInt32();
                        break;
                    case 45:
                        chaseFreeDrawTimes = reader.ReadInt32();
                        break;
                    case 46:
                        // Index 46 is read as a long to match its long local and the long written
                        // by Serialize.
                        chaseFreeDrawCdExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 47:
                        messageBoardLimits = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<MessageBoardLimit>>().Deserialize(ref reader, options);
                        break;
                    case 48:
                        boxes = formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<Box>>().Deserialize(ref reader, options);
                        break;
                    case 49:
                        boxLimits = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<BoxLimit>>().Deserialize(ref reader, options);
                        break;
                    case 50:
                        boxAwardLimits = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<BoxAwardLimit>>().Deserialize(ref reader, options);
                        break;
                    case 51:
                        photos = formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<Photo>>().Deserialize(ref reader, options);
                        break;
                    case 52:
                        likePhotoCount = reader.ReadInt32();
                        break;
                    case 53:
                        passStockGoodses = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<StockGoods>>().Deserialize(ref reader, options);
                        break;
                    case 54:
                        passStockGoodsesFreeRefreshTimes = reader.ReadInt32();
                        break;
                    case 55:
                        contestRegisterCdExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 56:
                        monthlyAccCharge = reader.ReadInt32();
                        break;
                    case 57:
                        remainingChaseDrawTimes = reader.ReadInt32();
                        break;
                    case 58:
                        remainingSmartDrawTimes = reader.ReadInt32();
                        break;
                    case 59:
                        remainingSpeedDrawTimes = reader.ReadInt32();
                        break;
                    case 60:
                        contestPassiveCount = reader.ReadInt32();
                        break;
                    case 61:
                        contestAbnormalCount = reader.ReadInt32();
                        break;
                    case 62:
                        contestAbnormalExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 63:
                        vipExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 64:
                        vipGrowth = reader.ReadInt32();
                        break;
                    case 65:
                        // Indices 65 to 68 are read in the same order as the four booleans written
                        // in Serialize.
                        isOnceOpenPlayerVip = reader.ReadBoolean();
                        break;
                    case 66:
                        isOnceOpenFamilyVip = reader.ReadBoolean();
                        break;
                    case 67:
                        hasVipDailyAward = reader.ReadBoolean();
                        break;
                    case 68:
                        hasVipWeeklyAward = reader.ReadBoolean();
                        break;
                    case 69:
                        familyId = reader.ReadInt64();
                        break;
                    case 70:
                        joinFamilyCdExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 71:
                        // Index 71, which matches the HeadFrames anchor noted in Serialize.
                        headFrames = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<HeadFrame>>().Deserialize(ref reader, options);
                        break;
                    case 72:
                        disguises = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<Disguise>>().Deserialize(ref reader, options);
                        break;
                    case 73:
                        lineCellFace = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 74:
                        lastPassedPVELevelName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 75:
                        continuousLoseTimes = reader.ReadInt32();
                        break;
                    case 76:
                        personalLineGridRaces = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<PersonalLineGridRace>>().Deserialize(ref reader, options);
                        break;
                    case 77:
                        familyJoinInvites = formatterResolver.GetFormatterWithVerify<LongKeySyncDictionary<FamilyJoinInvite>>().Deserialize(ref reader, options);
                        break;
                    case 78:
                        chapterCovers = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<ChapterCover>>().Deserialize(ref reader, options);
                        break;
                    case 79:
                        chapterElements = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<ChapterElement>>().Deserialize(ref reader, options);
                        break;
                    case 80:
                        restorePowerExpiredTimestamp = reader.ReadInt64();
                        break;
                    case 81:
                        friendPowerRecords = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<FriendPowerRecord>>().Deserialize(ref reader, options);
                        break;
                    case 82:
                        likeCount = reader.ReadInt32();
                        break;
                    case 83:
                        likeLimits = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<LikeLimit>>().Deserialize(ref reader, options);
                        break;
                    case 84:
                        accSignedinAwardStates = reader.ReadInt32();
                        break;
                    case 85:
                        createTimestamp = reader.ReadInt64();
                        break;
                    case 86:
                        loginTimestamp = reader.ReadInt64();
                        break;
                    case 87:
                        finishGuideTimestamp = reader.ReadInt64();
                        break;
                    case 88:
                        vipDailyUpGrowth = reader.ReadInt32();
                        break;
                    case 89:
                        goodsLimits = formatterResolver.GetFormatterWithVerify<StrKeySyncDictionary<GoodsLimit>>().Deserialize(ref reader, options);
                        break;
                    case 90:
                        // Index 90 is a string, so a nil token here yields null.
                        subscriptedGoods = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 91:
                        // Index 91, the last position this method knows about.
                        hints = formatterResolver.GetFormatterWithVerify<IntKeySyncDictionary<Hint>>().Deserialize(ref reader, options);
                        break;
                    // Reached for index 12 and for any index above 91. Skip moves past one whole
                    // element, including any nested array or map, so an array written with more
                    // elements still reads correctly up to the members known here.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Members are assigned through setters only after the loop, so Player needs a public
            // parameterless constructor and settable members. If a read throws partway through, no
            // half-filled Player is returned.
            var result = new Player();
            result.SyncId = syncId;
            result.UserId = userId;
            result.Type = type;
            result.NickName = nickName;
            result.HeadIcon = headIcon;
            result.HeadFrame = headFrame;
            result.Coin = coin;
            result.Diamond = diamond;
            result.Settings = settings;
            result.LastMailId = lastMailId;
            // Each dictionary is the instance its formatter returned, or null when its index was
            // beyond the array's length.
            result.MissionRecords = missionRecords;
            result.Mails = mails;
            result.AchievementRecords = achievementRecords;
            result.Score = score;
            result.DivisionExp = divisionExp;
            result.Fashion = fashion;
            result.Sex = sex;
            result.Age = age;
            result.Signature = signature;
            result.FreeModifyTimesOfNickName = freeModifyTimesOfNickName;
            result.City = city;
            result.MaxScore = maxScore;
            result.MaxDivisionExp = maxDivisionExp;
            result.FunTimes = funTimes;
            result.FunWinTimes = funWinTimes;
            result.CompetitionTimes = competitionTimes;
            result.CompetitionWinTimes = competitionWinTimes;
            result.DivisionSeasonId = divisionSeasonId;
            result.EnabledGeoLocation = enabledGeoLocation;
            result.Power = power;
            // Index 31's value, or null when the array ended before it.
            result.PVELevelRecords = pveLevelRecords;
            result.LastPVELevelName = lastPVELevelName;
            result.TotalPVEStar = totalPVEStar;
            result.SignedinDays = signedinDays;
            result.SignedinAwardStates = signedinAwardStates;
            result.DailyMissionPoint = dailyMissionPoint;
            result.WeeklyMissionPoint = weeklyMissionPoint;
            result.DailyMissionPointAwardStates = dailyMissionPointAwardStates;
            result.WeeklyMissionPointAwardStates = weeklyMissionPointAwardStates;
            result.PropsRecords = propsRecords;
            result.Buffs = buffs;
            result.PropsCards = propsCards;
            result.PropsCardSuits = propsCardSuits;
            result.CurrentPropsCardSuitIndex = currentPropsCardSuitIndex;
            result.ChaseFreeDrawTimes = chaseFreeDrawTimes;
            result.ChaseFreeDrawCdExpiredTimestamp = chaseFreeDrawCdExpiredTimestamp;
            result.MessageBoardLimits = messageBoardLimits;
            result.Boxes = boxes;
            result.BoxLimits = boxLimits;
            result.BoxAwardLimits = boxAwardLimits;
            result.Photos = photos;
            result.LikePhotoCount = likePhotoCount;
            result.PassStockGoodses = passStockGoodses;
            result.PassStockGoodsesFreeRefreshTimes = passStockGoodsesFreeRefreshTimes;
            result.ContestRegisterCdExpiredTimestamp = contestRegisterCdExpiredTimestamp;
            result.MonthlyAccCharge = monthlyAccCharge;
            result.RemainingChaseDrawTimes = remainingChaseDrawTimes;
            result.RemainingSmartDrawTimes = remainingSmartDrawTimes;
            result.RemainingSpeedDrawTimes = remainingSpeedDrawTimes;
            result.ContestPassiveCount = contestPassiveCount;
            result.ContestAbnormalCount = contestAbnormalCount;
            result.ContestAbnormalExpiredTimestamp = contestAbnormalExpiredTimestamp;
            result.VipExpiredTimestamp = vipExpiredTimestamp;
            result.VipGrowth = vipGrowth;
            result.IsOnceOpenPlayerVip = isOnceOpenPlayerVip;
            result.IsOnceOpenFamilyVip = isOnceOpenFamilyVip;
            result.HasVipDailyAward = hasVipDailyAward;
            result.HasVipWeeklyAward = hasVipWeeklyAward;
            result.FamilyId = familyId;
            result.JoinFamilyCdExpiredTimestamp = joinFamilyCdExpiredTimestamp;
            result.HeadFrames = headFrames;
            result.Disguises = disguises;
            result.LineCellFace = lineCellFace;
            result.LastPassedPVELevelName = lastPassedPVELevelName;
            result.ContinuousLoseTimes = continuousLoseTimes;
            result.PersonalLineGridRaces = personalLineGridRaces;
            result.FamilyJoinInvites = familyJoinInvites;
            result.ChapterCovers = chapterCovers;
            result.ChapterElements = chapterElements;
            result.RestorePowerExpiredTimestamp = restorePowerExpiredTimestamp;
            result.FriendPowerRecords = friendPowerRecords;
            result.LikeCount = likeCount;
            result.LikeLimits = likeLimits;
            result.AccSignedinAwardStates = accSignedinAwardStates;
            result.CreateTimestamp = createTimestamp;
            result.LoginTimestamp = loginTimestamp;
            result.FinishGuideTimestamp = finishGuideTimestamp;
            result.VipDailyUpGrowth = vipDailyUpGrowth;
            result.GoodsLimits = goodsLimits;
            result.SubscriptedGoods = subscriptedGoods;
            result.Hints = hints;
            // The returned Player has every member set, either from the array or from its type's
            // default.
            return result;
        }
    }
}
