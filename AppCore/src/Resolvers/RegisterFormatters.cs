#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 168

namespace AppCore.Resolvers
{
    using System.Collections.Generic;
    using Common;
    using Models;
    using Network;

    /// <summary>
    /// The class has no fields, so it keeps nothing between calls and exposes only Execute. Any
    /// state that the lookups create or touch lives behind GeneratedResolver.Instance. Every line
    /// reads that member again rather than holding it in a local variable.
    /// </summary>
    public static class RegisterFormatters
    {
        /// <summary>
        /// Runs every lookup each time it is called. A second call repeats the whole list instead
        /// of skipping types already requested, so the cost of a repeat depends entirely on
        /// GetFormatter. The method returns only after the last line has run. A caller that wants
        /// all of these lookups done before something else happens must call Execute first and let
        /// it complete.
        /// </summary>
        public static void Execute()
        {
            // Closed generic collection types come first. Each is written with full type
            // arguments, so the call names that exact instantiation. List<Models.FightMatchMember>
            // here and Models.FightMatchMember further down are two separate lookups, and
            // requesting one does not request the other in this method. A new collection shape,
            // such as a List of a newly added model, needs its own line to be covered by Execute.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.FightMatchMember>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.FightMatchGroup>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.FightMatchTeam>>();
            // Dictionaries are listed per key and value pair. Dictionary<string, int> here, and
            // Dictionary<long, Models.LineCell>, Dictionary<string, Models.AchievementRecord> and
            // Dictionary<long, Models.Photo> below, are four distinct types. A Dictionary<int,
            // int> would be a fifth and would need its own line.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.Dictionary<string, int>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.DropResult>>();
            // Lists of plain values are requested alongside the model lists: List<int> here, and
            // List<long> and List<string> further down. Each is its own instantiation, so a
            // List<short> would not be covered by any of them.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<int>>();
            // A rank-2 array of long: one object with two dimensions, not an array of arrays. For
            // example, 3 rows by 4 columns hold 12 values in a single array. long[][] and long[]
            // are different types, so neither is covered by this line.
            GeneratedResolver.Instance.GetFormatter<long[,]>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.Dictionary<long, Models.LineCell>>();
            // SortedList keeps its entries ordered by key, so keys added as 5, 1, 3 enumerate as
            // 1, 3, 5. It is a different type from Dictionary<int, Models.LineGrid>, and only the
            // sorted form is requested here. The value type Models.LineGrid is requested on its
            // own in the single-type section.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.SortedList<int, Models.LineGrid>>();
            // The three fight-context lists sit together. Each element type
            // (LastStandModeFightContext, PVEFightContext, PVPFightContext) also has its own
            // single-type line later, so both the list and its element are looked up.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.LastStandModeFightContext>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.PVEFightContext>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.PVPFightContext>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.LinePoint>>();
            // Element types can come from Models.Msgs as well as from Models.
            // LineCellPositionExchangeInfo is one such case: its own single-type line sits among
            // the skill and grid-cell record types further down.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.LineCellPositionExchangeInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.ReplayRecord>>();
            // Two plain arrays are requested here instead of lists. An array and a List of the
            // same element type are different types, so this line does not cover a
            // List<Models.RoomMember>. RoomMember and RoomTeam are each requested by themselves
            // next to Models.Room later on.
            GeneratedResolver.Instance.GetFormatter<Models.RoomMember[]>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomTeam[]>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<long>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.EntityIdPair>>();
            // Five lists of Models.Msgs settle-info types follow. Each element type reappears
            // later directly before the notify message that shares its prefix, for example
            // FunModeSettleInfo beside NotifyFunModeSettleMsg.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.FunModeSettleInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.CompetitionModeSettleInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.RoomModeSettleInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.FastSpeedModeSettleInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Msgs.ContestSettleInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<string>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Friend>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.PlayerInfo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Block>>();
            // Four rank lists. Their element types are requested singly in the model section, and
            // the matching request and response messages for ranks appear further down, each as a
            // separate lookup.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.ScoreRank>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.DivisionRank>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.PassRank>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.StarRank>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.RecommendPlayerInfo>>();
            // The only dictionary here with a model value under string keys.
            // Models.AchievementRecord is also requested by itself, at the start of the single
            // model types.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.Dictionary<string, Models.AchievementRecord>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.MessageBoardItem>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.LineGridRace>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.Dictionary<long, Models.Photo>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.ContestRank>>();
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.Contest>>();
            // This is the last collection or array in the list. From the next line to the end,
            // every call names one non-collection type.
            GeneratedResolver.Instance.GetFormatter<System.Collections.Generic.List<Models.FamilySearchResult>>();
            // ShareType, and ShareCode below, are written without a namespace. The compiler
            // therefore finds them through the enclosing namespaces or through the using
            // directives for Common, Models and Network. If two of those places ever declare the
            // same name, these lines stop compiling until the name is qualified.
            GeneratedResolver.Instance.GetFormatter<ShareType>();
            // A run of single types named for states, kinds, modes and reasons follows, up to
            // Models.OperationLogReason. Each is requested by itself, so a new type of this sort
            // is covered only by adding its own line here.
            GeneratedResolver.Instance.GetFormatter<Models.AchievementState>();
            GeneratedResolver.Instance.GetFormatter<Models.Sex>();
            // Types outside Models keep their own path, such as BaseTypes.ClientOperatingSystem
            // here. Further down, Models.Interface.LineCellState, LineCellConnectMethod and
            // Terrain come from the nested Models.Interface namespace.
            GeneratedResolver.Instance.GetFormatter<BaseTypes.ClientOperatingSystem>();
            GeneratedResolver.Instance.GetFormatter<Models.BoxState>();
            GeneratedResolver.Instance.GetFormatter<Models.ChapterCoverState>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilyIdentity>();
            GeneratedResolver.Instance.GetFormatter<Models.ChatType>();
            GeneratedResolver.Instance.GetFormatter<Models.ContestState>();
            GeneratedResolver.Instance.GetFormatter<Models.DisguiseType>();
            GeneratedResolver.Instance.GetFormatter<Models.DropType>();
            GeneratedResolver.Instance.GetFormatter<Models.FriendState>();
            GeneratedResolver.Instance.GetFormatter<Models.FriendRelation>();
            GeneratedResolver.Instance.GetFormatter<Models.FriendRelationState>();
            GeneratedResolver.Instance.GetFormatter<Models.HintType>();
            GeneratedResolver.Instance.GetFormatter<Models.LastStandAttackMode>();
            GeneratedResolver.Instance.GetFormatter<Models.Interface.LineCellState>();
            GeneratedResolver.Instance.GetFormatter<Models.Interface.LineCellConnectMethod>();
            GeneratedResolver.Instance.GetFormatter<Models.MailState>();
            GeneratedResolver.Instance.GetFormatter<Models.MissionState>();
            GeneratedResolver.Instance.GetFormatter<Models.ImageState>();
            GeneratedResolver.Instance.GetFormatter<Models.PlayerType>();
            GeneratedResolver.Instance.GetFormatter<Models.PveLevelCollectType>();
            GeneratedResolver.Instance.GetFormatter<Models.RecommendPlayerTag>();
            GeneratedResolver.Instance.GetFormatter<Models.ReplayRecordType>();
            GeneratedResolver.Instance.GetFormatter<Models.GameMode>();
            GeneratedResolver.Instance.GetFormatter<Models.GameType>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomMemberState>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsModeOption>();
            GeneratedResolver.Instance.GetFormatter<Models.AccountType>();
            GeneratedResolver.Instance.GetFormatter<Models.Interface.Terrain>();
            // DestroyedReason is declared inside NotifyLineCellsDestroyedMsg, so it is reached
            // through the containing type's name. It is still a separate type with its own lookup.
            // Requesting the containing message type later does not stand in for this one.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason>();
            GeneratedResolver.Instance.GetFormatter<Models.MissionType>();
            GeneratedResolver.Instance.GetFormatter<Models.StockGoodsType>();
            GeneratedResolver.Instance.GetFormatter<Models.WorldNotificationType>();
            GeneratedResolver.Instance.GetFormatter<Models.ComplainReason>();
            // These four rank-kind types line up with the four rank lists above and with the rank
            // request and response messages further down. Adding a fifth rank kind would mean
            // matching lines in all three places.
            GeneratedResolver.Instance.GetFormatter<Models.ScoreRankType>();
            GeneratedResolver.Instance.GetFormatter<Models.DivisionRankType>();
            GeneratedResolver.Instance.GetFormatter<Models.PassRankType>();
            GeneratedResolver.Instance.GetFormatter<Models.StarRankType>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsPackageType>();
            GeneratedResolver.Instance.GetFormatter<Models.ContestType>();
            GeneratedResolver.Instance.GetFormatter<Models.OperationLogReason>();
            GeneratedResolver.Instance.GetFormatter<ShareCode>();
            // global:: makes name lookup start at the root namespace. Without it, a name Common
            // written inside AppCore.Resolvers would first be searched for as
            // AppCore.Resolvers.Common and then AppCore.Common. A namespace or type called Common
            // under AppCore would then change which Command this line means.
            GeneratedResolver.Instance.GetFormatter<global::Common.Command>();
            // Single model types begin here and run up to the first Models.Msgs entry. Many of
            // them are also element or value types of the collections requested above, and each is
            // looked up again on its own.
            GeneratedResolver.Instance.GetFormatter<Models.AchievementRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.PlayerInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Block>();
            GeneratedResolver.Instance.GetFormatter<Models.Box>();
            GeneratedResolver.Instance.GetFormatter<Models.BoxAwardLimit>();
            GeneratedResolver.Instance.GetFormatter<Models.BoxLimit>();
            GeneratedResolver.Instance.GetFormatter<Models.Buff>();
            GeneratedResolver.Instance.GetFormatter<Models.ChapterCover>();
            GeneratedResolver.Instance.GetFormatter<Models.ChapterElement>();
            GeneratedResolver.Instance.GetFormatter<Models.ChatContact>();
            GeneratedResolver.Instance.GetFormatter<Models.ChatMessage>();
            GeneratedResolver.Instance.GetFormatter<Models.Contest>();
            GeneratedResolver.Instance.GetFormatter<Models.ContestRank>();
            GeneratedResolver.Instance.GetFormatter<Models.Disguise>();
            GeneratedResolver.Instance.GetFormatter<Models.DivisionRank>();
            GeneratedResolver.Instance.GetFormatter<Models.DropResult>();
            GeneratedResolver.Instance.GetFormatter<Models.Family>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilyJoinInvite>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilyJoinRequest>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilyLog>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilyMember>();
            GeneratedResolver.Instance.GetFormatter<Models.FamilySearchResult>();
            // The three FightMatch element types pair with the three FightMatch lists at the top
            // of the method. FightMatchRound has no list line of its own.
            GeneratedResolver.Instance.GetFormatter<Models.FightMatchMember>();
            GeneratedResolver.Instance.GetFormatter<Models.FightMatchGroup>();
            GeneratedResolver.Instance.GetFormatter<Models.FightMatchTeam>();
            GeneratedResolver.Instance.GetFormatter<Models.FightMatchRound>();
            GeneratedResolver.Instance.GetFormatter<Models.FightResult>();
            GeneratedResolver.Instance.GetFormatter<Models.Friend>();
            GeneratedResolver.Instance.GetFormatter<Models.FriendPowerRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.GoodsLimit>();
            GeneratedResolver.Instance.GetFormatter<Models.HeadFrame>();
            GeneratedResolver.Instance.GetFormatter<Models.Hint>();
            // The line-grid model group follows: LinePoint, LineCell and LineGrid are the element
            // and value types of List<Models.LinePoint>, Dictionary<long, Models.LineCell> and
            // SortedList<int, Models.LineGrid>. LineGridRace and PersonalLineGridRace sit nearby.
            GeneratedResolver.Instance.GetFormatter<Models.LastStandModeFightContext>();
            GeneratedResolver.Instance.GetFormatter<Models.LinePoint>();
            GeneratedResolver.Instance.GetFormatter<Models.LineCell>();
            GeneratedResolver.Instance.GetFormatter<Models.LineGrid>();
            // Each restore-fight sync data type (last stand here, PVE and PVP below) matches a
            // restore-sync-data message of the same prefix in the message section.
            GeneratedResolver.Instance.GetFormatter<Models.LastStandModeRestoreFightSyncData>();
            GeneratedResolver.Instance.GetFormatter<Models.LikeLimit>();
            GeneratedResolver.Instance.GetFormatter<Models.LineGridRace>();
            GeneratedResolver.Instance.GetFormatter<Models.EntityIdPair>();
            GeneratedResolver.Instance.GetFormatter<Models.LinePointPair>();
            GeneratedResolver.Instance.GetFormatter<Models.Mail>();
            GeneratedResolver.Instance.GetFormatter<Models.MessageBoardItem>();
            GeneratedResolver.Instance.GetFormatter<Models.MessageBoardLimit>();
            GeneratedResolver.Instance.GetFormatter<Models.MissionRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.PassRank>();
            GeneratedResolver.Instance.GetFormatter<Models.PersonalLineGridRace>();
            GeneratedResolver.Instance.GetFormatter<Models.Photo>();
            GeneratedResolver.Instance.GetFormatter<Models.Player>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsCard>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsCardSuit>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.PropsSkillStatus>();
            GeneratedResolver.Instance.GetFormatter<Models.PveTargetCompletion>();
            GeneratedResolver.Instance.GetFormatter<Models.PVEFightContext>();
            GeneratedResolver.Instance.GetFormatter<Models.PVELevelRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.PVERestoreFightSyncData>();
            GeneratedResolver.Instance.GetFormatter<Models.PVPFightContext>();
            GeneratedResolver.Instance.GetFormatter<Models.PVPRestoreFightSyncData>();
            GeneratedResolver.Instance.GetFormatter<Models.RecommendPlayerInfo>();
            // Skill and grid-cell record types are grouped just before Models.ReplayRecord and
            // Models.FightRecord. The list of ReplayRecord at the top is a separate lookup from
            // the element type requested here.
            GeneratedResolver.Instance.GetFormatter<Models.FireSkillRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.ConnectCellRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.ZhaDanSkillRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LineCellPositionExchangeInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.GridCellPosChangedRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.GridCellDestroyedRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.GridCellReBornRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.ReplayRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.FightRecord>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomMember>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomTeam>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomOption>();
            GeneratedResolver.Instance.GetFormatter<Models.Room>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomInviteInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.RoomRejectInviteInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.ScoreRank>();
            GeneratedResolver.Instance.GetFormatter<Models.StarRank>();
            GeneratedResolver.Instance.GetFormatter<Models.StockGoods>();
            // These three types from Models are requested like every other entry. Execute has no
            // condition or build switch, so every call requests them as well.
            GeneratedResolver.Instance.GetFormatter<Models.IntKeySyncDictionaryTestMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.StrKeySyncDictionaryTestMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.SyncListTestMsg>();
            // Message types from Models.Msgs start here and run until the final package type. Many
            // come as a request and a response on adjacent lines, as PingReqMsg and PingRspMsg do.
            // Types named Notify, Report, Send, Receive or SystemMessage stand alone without a
            // partner.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PingReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PingRspMsg>();
            // Account messages follow as adjacent request and response pairs, from registration
            // and login through mobile binding, password change, real-name checks and the
            // third-guest flag.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RegistReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RegistRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LoginReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LoginRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BindMobileReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BindMobileRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RebindMobileReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RebindMobileRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyPasswordReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyPasswordRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AuthenticateRealNameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AuthenticateRealNameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SetIsThirdGuestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SetIsThirdGuestRspMsg>();
            // Fight messages run from here through the guide-fight types. Notify and Report types
            // are interleaved with the request and response pairs, so that a pair and its related
            // notifications stay close together.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.QuitFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.QuitFightRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyQuitFightMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyEnterFightMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLeaveFightMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportReadyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportStandbyMsg>();
            // The three restore-sync-data messages each have a matching restore-fight sync data
            // model requested earlier: PVPRestoreFightSyncData, PVERestoreFightSyncData and
            // LastStandModeRestoreFightSyncData.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVPRestoreSyncDataMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVERestoreSyncDataMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LastStandModeRestoreSyncDataMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStateChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStateDurationChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyGridCellPosExchangeMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyGridBatchCellPosExchangeMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyGridCellDestroyedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyOverlayGridCellTerrainMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyBackoutGridCellTerrainMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ConnectLineCellReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ConnectLineCellRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyConnectLineCellMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLineCellsDestroyedMsg>();
            // FireSkillReqMsg and FireSkillRspMsg are not adjacent. The FireSkillToPlayer,
            // FireSkillToCell and FireSkillToCells requests and their notifications lie between
            // them, and those three requests have no Rsp type of their own in this list.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FireSkillReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFireSkillMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FireSkillToPlayerReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFireSkillToPlayerMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FireSkillToCellReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFireSkillToCellMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FireSkillToCellsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFireSkillToCellsMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FireSkillRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportStalemateMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStalemateChongLieMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStalemateMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVEBuyRebornReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVEBuyRebornRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyGetScoreBombMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVEUseBombReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.PVEUseBombRspMsg>();
            // Each settle-info type is listed directly before the notify message with the same
            // prefix. NotifyPVEModeSettleMsg has no settle-info type of its own here.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FunModeSettleInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFunModeSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.CompetitionModeSettleInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyCompetitionModeSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RoomModeSettleInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRoomModeSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FastSpeedModeSettleInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFastSpeedModeSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyPVEModeSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ContestSettleInfo>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyEnableHuntMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LastStandChangeAttackModeReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LastStandChangeAttackModeRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLastStandAttackModeChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLastStandAttackTargetsChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLastStandLaunchAttackMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyPlayerOutMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLastStandSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyGuideFightSettleMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SkipGuideFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SkipGuideFightRspMsg>();
            // Game entry and player profile messages follow, each as a request and response pair:
            // entering and leaving, token update, player creation, and nickname, sex, age and
            // signature changes.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.EnterGameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.EnterGameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveGameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveGameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UpdateTokenReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UpdateTokenRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.CreatePlayerReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.CreatePlayerRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyNickNameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyNickNameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySexReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySexRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyAgeReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyAgeRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySignatureReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySignatureRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartGuideFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartGuideFightRspMsg>();
            // NotifyStartFightMsg follows the start-fight and start-guide-fight pairs. ReturnFight
            // and the head-icon pairs come after it, with GMNotifyMsg standing alone between them.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStartFightMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReturnFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReturnFightRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GMNotifyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseBuiltinHeadIconReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseBuiltinHeadIconRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UsePhotoHeadIconReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UsePhotoHeadIconRspMsg>();
            // Matchmaking messages: three request and response pairs (start, quick start, stop)
            // followed by a block of five notify types.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightMatchReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightMatchRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightQuickMatchReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartFightQuickMatchRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StopFightMatchReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StopFightMatchRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStartFightMatchMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyStopFightMatchMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFightMatchRoundChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFightMatchSuccessMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFightMatchFailMsg>();
            // Mission messages are request and response pairs, with NotifyMissionsResetMsg
            // standing alone at the end.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeMissionAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeMissionAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchTakeMissionAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchTakeMissionAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeDailyMissionPointAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeDailyMissionPointAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeWeeklyMissionPointAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeWeeklyMissionPointAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportAddMissionProgressReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportAddMissionProgressRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyMissionsResetMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPlayerInfoReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPlayerInfoRspMsg>();
            // Chat types are one-way. None of them has an Rsp partner, and SendChatFailMsg is
            // listed beside ReceiveChatMessageMsg rather than paired with a request.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatToPlayerMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatToRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatToWorldMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatToFamilyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatToFightMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReceiveChatMessageMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendChatFailMsg>();
            // Mail messages are pairs, and NotifyRechargeCompletedMsg closes the group as a single
            // type.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveMailReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveMailRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchRemoveMailsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchRemoveMailsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReadMailReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReadMailRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeMailAttachmentsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeMailAttachmentsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRechargeCompletedMsg>();
            // Room messages run through the line-grid file selection. A room action's request and
            // response pair is usually followed by a Notify type for the same action, as with
            // RebuildRoom.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RebuildRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RebuildRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRebuildRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.JoinRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.JoinRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyJoinRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyLeaveRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.KickoutRoomMemberReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.KickoutRoomMemberRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeRoomMemberReadyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeRoomMemberReadyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyMakeRoomMemberReadyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeRoomMemberNotReadyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeRoomMemberNotReadyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyMakeRoomMemberNotReadyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.InviteRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.InviteRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyInvitedByRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MoveToRoomMemberReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MoveToRoomMemberRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyMoveToRoomMemberMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRoomMemberInfoChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RestoreRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RestoreRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartRoomFightReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.StartRoomFightRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectInviteRoomReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectInviteRoomRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRejectedInviteByRoomMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SelectRoomLineGridFileReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SelectRoomLineGridFileRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifySelectRoomLineGridFileMsg>();
            // Settings and geo-location pairs, then goods buying and stock refresh, with
            // NotifyBuyMoneyGoodsMsg as the only unpaired type in this stretch.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySettingsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifySettingsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyEnabledGeoLocationReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyEnabledGeoLocationRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BuyGoodsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BuyGoodsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RefreshStockGoodsesReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RefreshStockGoodsesRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyBuyMoneyGoodsMsg>();
            // Friend messages run from NotifyInitFriendsMsg through the online hint. Each friend
            // action is a pair followed by a NotifyXxxByMsg for the other side, and relation
            // messages repeat the same shape for make, accept, reject and remove.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyInitFriendsMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchAddFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchAddFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFriendAddedByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFriendRemovedByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptAddFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptAddFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyAddFriendAcceptedByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectAddFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectAddFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyAddFriendRejectedByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFriendRemarkReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFriendRemarkRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SearchFriendsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SearchFriendsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TrackFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TrackFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeFriendRelationReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MakeFriendRelationRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyMakeFriendRelationByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptFriendRelationReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptFriendRelationRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyAcceptedFriendRelationByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectFriendRelationReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectFriendRelationRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRejectedFriendRelationByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveFriendRelationReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveFriendRelationRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyRemovedFriendRelationByMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFriendInfoChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFriendIntimacyChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFriendOnlineHintMsg>();
            // Replay data is a single pair. ReceiveWorldNotificationMsg follows as a single
            // one-way type.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetFightReplayDataReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetFightReplayDataRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReceiveWorldNotificationMsg>();
            // Block messages begin with an init notification, then add and remove pairs and an
            // info-changed notification. The complain pair follows.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyInitBlocksMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddBlockReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddBlockRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveBlockReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveBlockRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyBlockInfoChangedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ComplainReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ComplainRspMsg>();
            // Rank messages are four request and response pairs, in the same order as the rank
            // lists and rank-kind types above: score, division, pass, star. The recommend-player
            // pair follows.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetScoreRanksReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetScoreRanksRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetDivisionRanksReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetDivisionRanksRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPassRanksReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPassRanksRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetStarRanksReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetStarRanksRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetRecommendPlayerInfosReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetRecommendPlayerInfosRspMsg>();
            // The award group opens with a single fight-award notification, followed by pairs for
            // sign-in, accumulated sign-in and achievement awards, and achievement records.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyFightAwardCompletedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeSignedinAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeSignedinAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeAccSignedinAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeAccSignedinAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeAchievementAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeAchievementAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetAchievementRecordsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetAchievementRecordsRspMsg>();
            // Props messages are pairs covering use, level-up, draw, wear, unwear and the current
            // suit index.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UsePropsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UsePropsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UpLevelPropsCardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UpLevelPropsCardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.DrawPropsCardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.DrawPropsCardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.WearPropsCardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.WearPropsCardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnwearPropsCardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnwearPropsCardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SetCurrentPropsCardSuitIndexReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SetCurrentPropsCardSuitIndexRspMsg>();
            // Message board messages are all request and response pairs, with no Notify type among
            // them.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardSendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardSendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetLatestReceivedItemsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetLatestReceivedItemsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetMoreReceivedItemsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetMoreReceivedItemsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardReadLatestReceivedItemsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardReadLatestReceivedItemsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardRemoveReceivedItemReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardRemoveReceivedItemRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardClearReceivedItemsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardClearReceivedItemsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetMoreOtherReceivedItemsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardGetMoreOtherReceivedItemsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardLikeReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardLikeRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardMakeTopReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.MessageBoardMakeTopRspMsg>();
            // Line-grid race, box and photo messages follow as plain pairs, two per race, box and
            // photo action.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetLineGridRaceReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetLineGridRaceRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetLineGridRaceRanksReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetLineGridRaceRanksRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnlockBoxReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnlockBoxRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.OpenBoxReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.OpenBoxRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPhotosReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetPhotosRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddPhotoReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddPhotoRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemovePhotoReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemovePhotoRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LikePhotoReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LikePhotoRspMsg>();
            // Contest messages use the names as declared. Pairs for restoring, listing,
            // registering and unregistering come first, then seven notify types, then the present
            // pair.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ResotreContestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ResotreContestRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetRegisteringContestsReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetRegisteringContestsRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RegisterContestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RegisterContestRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnregisterContestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UnregisterContestRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestReadyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestStartedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestRoundStartedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestRoundFinishedMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestSettlementMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestPassiveWarningMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyContestAbnormalWarningMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetContestPresentReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GetContestPresentRspMsg>();
            // VIP daily and weekly award pairs.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeVipDailyAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeVipDailyAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeVipWeeklyAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeVipWeeklyAwardRspMsg>();
            // Family messages run through the SystemMessage types. Most family actions are pairs,
            // with NotifyJoinFamilyMsg and NotifyKickedoutFamilyMsg between the search and
            // name-change pairs.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.CreateFamilyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.CreateFamilyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.JoinFamilyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.JoinFamilyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchJoinFamiliesReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.BatchJoinFamiliesRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveFamilyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LeaveFamilyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptJoinFamilyRequestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptJoinFamilyRequestRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectJoinFamilyRequestReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectJoinFamilyRequestRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.KickoutFamilyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.KickoutFamilyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFamilyIdentityReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFamilyIdentityRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SearchFamiliesReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SearchFamiliesRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyJoinFamilyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.NotifyKickedoutFamilyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFamilyNameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyFamilyNameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.InviteJoinMyFamilyReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.InviteJoinMyFamilyRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptJoinFamilyInviteReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptJoinFamilyInviteRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectJoinFamilyInviteReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RejectJoinFamilyInviteRspMsg>();
            // Five SystemMessage types stand alone with no response partner.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SystemMessageJoinFamilyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SystemMessageModifyFamilyIdentityMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SystemMessageLeaveFamilyMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SystemMessageOpenFamilyVipMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SystemMessageFamilyVipExpiredMsg>();
            // Appearance, chapter cover, friend power, like, guide, pay order and default role
            // messages follow as pairs. AddPayOrder and ConfirmPayOrder are not adjacent:
            // remove-hint and SMS auth-code pairs, and ReportOperationMsg, sit between them.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseHeadFrameReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseHeadFrameRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseDisguiseReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.UseDisguiseRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyRoleFashionReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ModifyRoleFashionRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeChapterCoverAwardReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeChapterCoverAwardRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GivePowerToFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.GivePowerToFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptPowerFromFriendReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AcceptPowerFromFriendRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LikeReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.LikeRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FinishGuideReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.FinishGuideRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddPayOrderReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.AddPayOrderRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeDefaultRoleReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.TakeDefaultRoleRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ReportOperationMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveHintReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.RemoveHintRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendSmsAuthCodeReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.SendSmsAuthCodeRspMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ConfirmPayOrderReqMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ConfirmPayOrderRspMsg>();
            // Client sync messages come as add and remove pairs for int-key, long-key and
            // string-key dictionaries and for lists, after one ClientSyncUpdateMsg. None of them
            // has an Rsp partner.
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncUpdateMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncIntKeyDictionaryAddMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncLongKeyDictionaryAddMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncStrKeyDictionaryAddMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncListAddMsg>();
            GeneratedResolver.Instance.GetFormatter<Models.Msgs.ClientSyncListRemoveMsg>();
            // The only type taken from the Network namespace, written with its namespace even
            // though a using directive for Network is in scope. As the last line, its lookup runs
            // only after every Models type has been requested.
            GeneratedResolver.Instance.GetFormatter<Network.WsNetPackage>();
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 414
#pragma warning restore 612
#pragma warning restore 618
