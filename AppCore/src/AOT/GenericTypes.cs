/*
 * Declares public auto-properties whose types are closed generic instantiations: fifteen List<T>
 * of record and message types, a MessagePack GenericCollectionFormatter over each of those same
 * element types, and twenty-eight GenericDictionaryFormatter instances that each pair a key type,
 * a value model and a keyed container. The class holds no logic, and nothing in it reads or writes
 * these properties. What it provides is that each exact generic type is named in a compiled member
 * signature. The list group, collection formatter group and dictionary formatter group share
 * element types but do not otherwise depend on one another.
 */
using System.Collections.Generic;
using Common;
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.AOT
{
    /// <summary>
    /// There is no constructor and there are no initializers, so each property is null on a new
    /// instance until some caller assigns it.
    /// </summary>
    public class GenericTypes
    {
        /// <summary>
        /// The fifteen list properties run in the same order as the fifteen collection formatters
        /// below. Each element type appears once as List&lt;T&gt; and once inside
        /// GenericCollectionFormatter&lt;T, List&lt;T&gt;&gt;.
        /// </summary>
        public List<EntityIdPair> EntityIdPairList { get; set; }

        public List<LinePointPair> LinePointPairList { get; set; }

        public List<LinePoint> LinePointList { get; set; }

        public List<FightRecord> FightRecordList { get; set; }

        public List<FireSkillRecord> FireSkillRecordList { get; set; }

        public List<GridCellDestroyedRecord> GridCellDestroyedRecordList { get; set; }

        public List<GridCellPosChangedRecord> GridCellPosChangedRecordList { get; set; }

        public List<GridCellReBornRecord> GridCellReBornRecordList { get; set; }

        public List<LineCellPair> LineCellPairList { get; set; }

        public List<ReplayRecord> ReplayRecordList { get; set; }

        public List<ZhaDanSkillRecord> ZhaDanSkillRecordList { get; set; }

        /// <summary>
        /// Models.Msgs is not among the using directives, so these last four element types are
        /// qualified in full here and again in their formatters below.
        /// </summary>
        public List<Models.Msgs.FunModeSettleInfo> FunModeSettleInfoList { get; set; }

        public List<Models.Msgs.FastSpeedModeSettleInfo> FastSpeedModeSettleInfoList { get; set; }

        public List<Models.Msgs.LineCellPositionExchangeInfo> LineCellPositionExchangeInfoList { get; set; }

        public List<Models.Msgs.RoomModeSettleInfo> RoomModeSettleInfoList { get; set; }

        // MessagePack

        public GenericCollectionFormatter<EntityIdPair, List<EntityIdPair>> EntityIdPairListFormatter { get; set; }

        /// <summary>
        /// MessagePack's GenericCollectionFormatter requires its second type argument to be an
        /// ICollection of the first with a parameterless constructor, which List&lt;T&gt;
        /// satisfies. Any other collection type put here must meet the same constraint.
        /// </summary>
        public GenericCollectionFormatter<LinePointPair, List<LinePointPair>> LinePointPairListFormatter { get; set; }

        public GenericCollectionFormatter<LinePoint, List<LinePoint>> LinePointListFormatter { get; set; }

        public GenericCollectionFormatter<FightRecord, List<FightRecord>> FightRecordListFormatter { get; set; }

        public GenericCollectionFormatter<FireSkillRecord, List<FireSkillRecord>> FireSkillRecordListFormatter { get; set; }

        public GenericCollectionFormatter<GridCellDestroyedRecord, List<GridCellDestroyedRecord>>
            GridCellDestroyedRecordListFormatter { get; set; }

        public GenericCollectionFormatter<GridCellPosChangedRecord, List<GridCellPosChangedRecord>>
            GridCellPosChangedRecordListFormatter { get; set; }

        public GenericCollectionFormatter<GridCellReBornRecord, List<GridCellReBornRecord>>
            GridCellReBornRecordListFormatter { get; set; }

        public GenericCollectionFormatter<LineCellPair, List<LineCellPair>> LineCellPairListFormatter { get; set; }

        public GenericCollectionFormatter<ReplayRecord, List<ReplayRecord>> ReplayRecordListFormatter { get; set; }

        public GenericCollectionFormatter<ZhaDanSkillRecord, List<ZhaDanSkillRecord>> ZhaDanSkillRecordListFormatter
        {
            get;
            set;
        }

        public GenericCollectionFormatter<Models.Msgs.FunModeSettleInfo, List<Models.Msgs.FunModeSettleInfo>>
            FunModeSettleInfoListFormatter { get; set; }

        public GenericCollectionFormatter<Models.Msgs.FastSpeedModeSettleInfo, List<Models.Msgs.FastSpeedModeSettleInfo>>
            FastSpeedModeSettleInfoListFormatter { get; set; }

        public GenericCollectionFormatter<Models.Msgs.LineCellPositionExchangeInfo, List<Models.Msgs.LineCellPositionExchangeInfo>>
            LineCellPositionExchangeInfoListFormatter { get; set; }

        public GenericCollectionFormatter<Models.Msgs.RoomModeSettleInfo, List<Models.Msgs.RoomModeSettleInfo>>
            RoomModeSettleInfoLisFormattert { get; set; }

        /// <summary>
        /// GenericDictionaryFormatter&lt;TKey, TValue, TDictionary&gt; requires TDictionary to be
        /// an IDictionary&lt;TKey, TValue&gt; with a parameterless constructor, so
        /// StrKeySyncDictionary&lt;MissionRecord&gt; must be a dictionary keyed by string. Every
        /// entry below pairs string keys with StrKeySyncDictionary, int keys with
        /// IntKeySyncDictionary and long keys with LongKeySyncDictionary.
        /// </summary>
        public GenericDictionaryFormatter<string, MissionRecord, StrKeySyncDictionary<MissionRecord>>
            MissionRecords { get; set; }

        /// <summary>
        /// This is the first int-keyed entry. IntKeySyncDictionary&lt;Mail&gt; has to implement
        /// IDictionary&lt;int, Mail&gt; for this formatter type to compile.
        /// </summary>
        public GenericDictionaryFormatter<int, Mail, IntKeySyncDictionary<Mail>>
            Mails { get; set; }

        public GenericDictionaryFormatter<string, AchievementRecord, StrKeySyncDictionary<AchievementRecord>>
            AchievementRecords { get; set; }

        public GenericDictionaryFormatter<string, PVELevelRecord, StrKeySyncDictionary<PVELevelRecord>>
            PVELevelRecords { get; set; }

        /// <summary>
        /// Long-keyed entries such as this one use LongKeySyncDictionary, whose key type must be
        /// long to satisfy the formatter's constraint.
        /// </summary>
        public GenericDictionaryFormatter<long, PropsRecord, LongKeySyncDictionary<PropsRecord>>
            PropsRecords { get; set; }

        public GenericDictionaryFormatter<string, Buff, StrKeySyncDictionary<Buff>> Buffs { get; set; }

        public GenericDictionaryFormatter<string, PropsCard, StrKeySyncDictionary<PropsCard>> PropsCards { get; set; }

        public GenericDictionaryFormatter<int, PropsCardSuit, IntKeySyncDictionary<PropsCardSuit>> PropsCardSuits { get; set; }

        public GenericDictionaryFormatter<int, MessageBoardLimit, IntKeySyncDictionary<MessageBoardLimit>>
            MessageBoardLimits { get; set; }

        public GenericDictionaryFormatter<long, Box, LongKeySyncDictionary<Box>> Boxes { get; set; }

        public GenericDictionaryFormatter<string, BoxLimit, StrKeySyncDictionary<BoxLimit>> BoxLimits { get; set; }

        public GenericDictionaryFormatter<string, BoxAwardLimit, StrKeySyncDictionary<BoxAwardLimit>>
            BoxAwardLimits { get; set; }

        public GenericDictionaryFormatter<long, Photo, LongKeySyncDictionary<Photo>> Photos { get; set; }

        public GenericDictionaryFormatter<string, StockGoods, StrKeySyncDictionary<StockGoods>>
            StockGoodses { get; set; }

        public GenericDictionaryFormatter<long, PropsSkillStatus, LongKeySyncDictionary<PropsSkillStatus>>
            PropsSkillsStatus { get; set; }

        public GenericDictionaryFormatter<int, FamilyMember, IntKeySyncDictionary<FamilyMember>>
            FamilyMembers { get; set; }

        public GenericDictionaryFormatter<int, FamilyJoinRequest, IntKeySyncDictionary<FamilyJoinRequest>>
            FamilyJoinRequests { get; set; }

        public GenericDictionaryFormatter<long, FamilyLog, LongKeySyncDictionary<FamilyLog>>
            FamilyLogs { get; set; }

        public GenericDictionaryFormatter<string, HeadFrame, StrKeySyncDictionary<HeadFrame>>
            HeadFrames { get; set; }

        public GenericDictionaryFormatter<string, Disguise, StrKeySyncDictionary<Disguise>>
            Disguises { get; set; }

        public GenericDictionaryFormatter<string, PersonalLineGridRace, StrKeySyncDictionary<PersonalLineGridRace>>
            PersonalLineGridRaces { get; set; }

        public GenericDictionaryFormatter<long, FamilyJoinInvite, LongKeySyncDictionary<FamilyJoinInvite>>
            FamilyJoinInvites { get; set; }

        public GenericDictionaryFormatter<string, ChapterCover, StrKeySyncDictionary<ChapterCover>> ChapterCovers
        {
            get;
            set;
        }

        public GenericDictionaryFormatter<string, ChapterElement, StrKeySyncDictionary<ChapterElement>> ChapterElements
        {
            get;
            set;
        }

        public GenericDictionaryFormatter<int, FriendPowerRecord, IntKeySyncDictionary<FriendPowerRecord>>
            FriendPowerRecords { get; set; }

        public GenericDictionaryFormatter<int, LikeLimit, IntKeySyncDictionary<LikeLimit>> LikeLimits { get; set; }

        public GenericDictionaryFormatter<string, GoodsLimit, StrKeySyncDictionary<GoodsLimit>>
            GoodsLimits { get; set; }

        /// <summary>
        /// This is the last entry. Any further keyed container follows the same three-argument
        /// pattern, with the first argument matching the container's IDictionary key type.
        /// </summary>
        public GenericDictionaryFormatter<int, Hint, IntKeySyncDictionary<Hint>>
            Hints { get; set; }


    }

}
