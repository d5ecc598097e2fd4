/*
 * Turns a Type into a new MessagePack formatter for a fixed set of types, in two steps. A static
 * table maps each Type to a small integer, and a switch maps that integer to a freshly built
 * formatter. The static constructor fills the table once, before GetFormatter's first lookup, and
 * the table is only read afterwards. Lookup is by exact Type, so each closed generic collection,
 * array and nested type needs its own entry. Collection shapes get formatters from the MessagePack
 * library, every other entry gets a class from AppCore.Formatters, and any type not in the table
 * yields null.
 */
using System;
using MessagePack;
using UnityEngine;

namespace AppCore.Resolvers
{
    using System;
    using MessagePack;

    /// <summary>
    /// Static and internal, so it has no instances and can be reached only from its own assembly.
    /// Its only state is the private table below. The integers in that table never leave the class,
    /// because GetFormatter hands back a formatter, never a key, so renumbering the table and the
    /// switch together changes nothing for callers.
    /// </summary>
    internal static class GeneratedResolverGetFormatterHelper
    {
        /// <summary>
        /// Type-to-key table. Each key from 0 to 558 appears once and equals the case label that
        /// builds that type's formatter. Readonly stops the field being reassigned, though not
        /// entries being added, and nothing in this class adds any after construction. Keys are
        /// exact Type objects, so typeof(List&lt;int&gt;) and typeof(List&lt;long&gt;) are separate
        /// entries, 5 and 17.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

        /// <summary>
        /// Runs once, before the first access to the class, which here means before GetFormatter's
        /// first lookup. If it throws, for example because one Type is added twice, the runtime
        /// raises a TypeInitializationException, and every later use of the class fails the same
        /// way.
        /// </summary>
        static GeneratedResolverGetFormatterHelper()
        {
            // Capacity 559 equals the entry count, keys 0 through 558, so filling the table never
            // has to grow it. A lower number would only cost a resize. Each brace pair below is a
            // call to Add. A repeated Type throws, but a repeated number is accepted silently and
            // would send two different types to the same case of the switch.
            lookup = new global::System.Collections.Generic.Dictionary<Type, int>(559)
            {
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchMember>), 0 },
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchGroup>), 1 },
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchTeam>), 2 },
                {typeof(global::System.Collections.Generic.Dictionary<string, int>), 3 },
                {typeof(global::System.Collections.Generic.List<global::Models.DropResult>), 4 },
                {typeof(global::System.Collections.Generic.List<int>), 5 },
                {typeof(long[,]), 6 },
                {typeof(global::System.Collections.Generic.Dictionary<long, global::Models.LineCell>), 7 },
                {typeof(global::System.Collections.Generic.SortedList<int, global::Models.LineGrid>), 8 },
                {typeof(global::System.Collections.Generic.List<global::Models.LastStandModeFightContext>), 9 },
                {typeof(global::System.Collections.Generic.List<global::Models.PVEFightContext>), 10 },
                {typeof(global::System.Collections.Generic.List<global::Models.PVPFightContext>), 11 },
                {typeof(global::System.Collections.Generic.List<global::Models.LinePoint>), 12 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.LineCellPositionExchangeInfo>), 13 },
                {typeof(global::System.Collections.Generic.List<global::Models.ReplayRecord>), 14 },
                {typeof(global::Models.RoomMember[]), 15 },
                {typeof(global::Models.RoomTeam[]), 16 },
                {typeof(global::System.Collections.Generic.List<long>), 17 },
                {typeof(global::System.Collections.Generic.List<Models.EntityIdPair>), 18 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.FunModeSettleInfo>), 19 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.CompetitionModeSettleInfo>), 20 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.RoomModeSettleInfo>), 21 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.FastSpeedModeSettleInfo>), 22 },
                {typeof(global::System.Collections.Generic.List<Models.Msgs.ContestSettleInfo>), 23 },
                {typeof(global::System.Collections.Generic.List<string>), 24 },
                {typeof(global::System.Collections.Generic.List<Models.Friend>), 25 },
                {typeof(global::System.Collections.Generic.List<Models.PlayerInfo>), 26 },
                {typeof(global::System.Collections.Generic.List<Models.Block>), 27 },
                {typeof(global::System.Collections.Generic.List<global::Models.ScoreRank>), 28 },
                {typeof(global::System.Collections.Generic.List<global::Models.DivisionRank>), 29 },
                {typeof(global::System.Collections.Generic.List<global::Models.PassRank>), 30 },
                {typeof(global::System.Collections.Generic.List<global::Models.StarRank>), 31 },
                {typeof(global::System.Collections.Generic.List<Models.RecommendPlayerInfo>), 32 },
                {typeof(global::System.Collections.Generic.Dictionary<string, Models.AchievementRecord>), 33 },
                {typeof(global::System.Collections.Generic.List<Models.MessageBoardItem>), 34 },
                {typeof(global::System.Collections.Generic.List<Models.LineGridRace>), 35 },
                {typeof(global::System.Collections.Generic.Dictionary<long, Models.Photo>), 36 },
                {typeof(global::System.Collections.Generic.List<Models.ContestRank>), 37 },
                {typeof(global::System.Collections.Generic.List<Models.Contest>), 38 },
                {typeof(global::System.Collections.Generic.List<Models.FamilySearchResult>), 39 },
                {typeof(global::AppCore.ShareType), 40 },
                {typeof(global::Models.AchievementState), 41 },
                {typeof(global::Models.Sex), 42 },
                {typeof(global::BaseTypes.ClientOperatingSystem), 43 },
                {typeof(global::Models.BoxState), 44 },
                {typeof(global::Models.ChapterCoverState), 45 },
                {typeof(global::Models.FamilyIdentity), 46 },
                {typeof(global::Models.ChatType), 47 },
                {typeof(global::Models.ContestState), 48 },
                {typeof(global::Models.DisguiseType), 49 },
                {typeof(global::Models.DropType), 50 },
                {typeof(global::Models.FriendState), 51 },
                {typeof(global::Models.FriendRelation), 52 },
                {typeof(global::Models.FriendRelationState), 53 },
                {typeof(global::Models.HintType), 54 },
                {typeof(global::Models.LastStandAttackMode), 55 },
                {typeof(global::Models.Interface.LineCellState), 56 },
                {typeof(global::Models.Interface.LineCellConnectMethod), 57 },
                {typeof(global::Models.MailState), 58 },
                {typeof(global::Models.MissionState), 59 },
                {typeof(global::Models.ImageState), 60 },
                {typeof(global::Models.PlayerType), 61 },
                {typeof(global::Models.PveLevelCollectType), 62 },
                {typeof(global::Models.RecommendPlayerTag), 63 },
                {typeof(global::Models.ReplayRecordType), 64 },
                {typeof(global::Models.GameMode), 65 },
                {typeof(global::Models.GameType), 66 },
                {typeof(global::Models.RoomMemberState), 67 },
                {typeof(global::Models.PropsModeOption), 68 },
                {typeof(global::Models.AccountType), 69 },
                {typeof(global::Models.Interface.Terrain), 70 },
                {typeof(global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason), 71 },
                {typeof(global::Models.MissionType), 72 },
                {typeof(global::Models.StockGoodsType), 73 },
                {typeof(global::Models.WorldNotificationType), 74 },
                {typeof(global::Models.ComplainReason), 75 },
                {typeof(global::Models.ScoreRankType), 76 },
                {typeof(global::Models.DivisionRankType), 77 },
                {typeof(global::Models.PassRankType), 78 },
                {typeof(global::Models.StarRankType), 79 },
                {typeof(global::Models.PropsPackageType), 80 },
                {typeof(global::Models.ContestType), 81 },
                {typeof(global::Models.OperationLogReason), 82 },
                {typeof(global::AppCore.ShareCode), 83 },
                {typeof(global::Common.Command), 84 },
                {typeof(global::Models.AchievementRecord), 85 },
                {typeof(global::Models.PlayerInfo), 86 },
                {typeof(global::Models.Block), 87 },
                {typeof(global::Models.Box), 88 },
                {typeof(global::Models.BoxAwardLimit), 89 },
                {typeof(global::Models.BoxLimit), 90 },
                {typeof(global::Models.Buff), 91 },
                {typeof(global::Models.ChapterCover), 92 },
                {typeof(global::Models.ChapterElement), 93 },
                {typeof(global::Models.ChatContact), 94 },
                {typeof(global::Models.ChatMessage), 95 },
                {typeof(global::Models.Contest), 96 },
                {typeof(global::Models.ContestRank), 97 },
                {typeof(global::Models.Disguise), 98 },
                {typeof(global::Models.DivisionRank), 99 },
                {typeof(global::Models.DropResult), 100 },
                {typeof(global::Models.Family), 101 },
                {typeof(global::Models.FamilyJoinInvite), 102 },
                {typeof(global::Models.FamilyJoinRequest), 103 },
                {typeof(global::Models.FamilyLog), 104 },
                {typeof(global::Models.FamilyMember), 105 },
                {typeof(global::Models.FamilySearchResult), 106 },
                {typeof(global::Models.FightMatchMember), 107 },
                {typeof(global::Models.FightMatchGroup), 108 },
                {typeof(global::Models.FightMatchTeam), 109 },
                {typeof(global::Models.FightMatchRound), 110 },
                {typeof(global::Models.FightResult), 111 },
                {typeof(global::Models.Friend), 112 },
                {typeof(global::Models.FriendPowerRecord), 113 },
                {typeof(global::Models.GoodsLimit), 114 },
                {typeof(global::Models.HeadFrame), 115 },
                {typeof(global::Models.Hint), 116 },
                {typeof(global::Models.LastStandModeFightContext), 117 },
                {typeof(global::Models.LinePoint), 118 },
                {typeof(global::Models.LineCell), 119 },
                {typeof(global::Models.LineGrid), 120 },
                {typeof(global::Models.LastStandModeRestoreFightSyncData), 121 },
                {typeof(global::Models.LikeLimit), 122 },
                {typeof(global::Models.LineGridRace), 123 },
                {typeof(global::Models.EntityIdPair), 124 },
                {typeof(global::Models.LinePointPair), 125 },
                {typeof(global::Models.Mail), 126 },
                {typeof(global::Models.MessageBoardItem), 127 },
                {typeof(global::Models.MessageBoardLimit), 128 },
                {typeof(global::Models.MissionRecord), 129 },
                {typeof(global::Models.PassRank), 130 },
                {typeof(global::Models.PersonalLineGridRace), 131 },
                {typeof(global::Models.Photo), 132 },
                {typeof(global::Models.Player), 133 },
                {typeof(global::Models.PropsCard), 134 },
                {typeof(global::Models.PropsCardSuit), 135 },
                {typeof(global::Models.PropsRecord), 136 },
                {typeof(global::Models.PropsSkillStatus), 137 },
                {typeof(global::Models.PveTargetCompletion), 138 },
                {typeof(global::Models.PVEFightContext), 139 },
                {typeof(global::Models.PVELevelRecord), 140 },
                {typeof(global::Models.PVERestoreFightSyncData), 141 },
                {typeof(global::Models.PVPFightContext), 142 },
                {typeof(global::Models.PVPRestoreFightSyncData), 143 },
                {typeof(global::Models.RecommendPlayerInfo), 144 },
                {typeof(global::Models.FireSkillRecord), 145 },
                {typeof(global::Models.ConnectCellRecord), 146 },
                {typeof(global::Models.ZhaDanSkillRecord), 147 },
                {typeof(global::Models.Msgs.LineCellPositionExchangeInfo), 148 },
                {typeof(global::Models.GridCellPosChangedRecord), 149 },
                {typeof(global::Models.GridCellDestroyedRecord), 150 },
                {typeof(global::Models.GridCellReBornRecord), 151 },
                {typeof(global::Models.ReplayRecord), 152 },
                {typeof(global::Models.FightRecord), 153 },
                {typeof(global::Models.RoomMember), 154 },
                {typeof(global::Models.RoomTeam), 155 },
                {typeof(global::Models.RoomOption), 156 },
                {typeof(global::Models.Room), 157 },
                {typeof(global::Models.RoomInviteInfo), 158 },
                {typeof(global::Models.RoomRejectInviteInfo), 159 },
                {typeof(global::Models.ScoreRank), 160 },
                {typeof(global::Models.StarRank), 161 },
                {typeof(global::Models.StockGoods), 162 },
                {typeof(global::Models.IntKeySyncDictionaryTestMsg), 163 },
                {typeof(global::Models.StrKeySyncDictionaryTestMsg), 164 },
                {typeof(global::Models.SyncListTestMsg), 165 },
                {typeof(global::Models.Msgs.PingReqMsg), 166 },
                {typeof(global::Models.Msgs.PingRspMsg), 167 },
                {typeof(global::Models.Msgs.RegistReqMsg), 168 },
                {typeof(global::Models.Msgs.RegistRspMsg), 169 },
                {typeof(global::Models.Msgs.LoginReqMsg), 170 },
                {typeof(global::Models.Msgs.LoginRspMsg), 171 },
                {typeof(global::Models.Msgs.BindMobileReqMsg), 172 },
                {typeof(global::Models.Msgs.BindMobileRspMsg), 173 },
                {typeof(global::Models.Msgs.RebindMobileReqMsg), 174 },
                {typeof(global::Models.Msgs.RebindMobileRspMsg), 175 },
                {typeof(global::Models.Msgs.ModifyPasswordReqMsg), 176 },
                {typeof(global::Models.Msgs.ModifyPasswordRspMsg), 177 },
                {typeof(global::Models.Msgs.AuthenticateRealNameReqMsg), 178 },
                {typeof(global::Models.Msgs.AuthenticateRealNameRspMsg), 179 },
                {typeof(global::Models.Msgs.SetIsThirdGuestReqMsg), 180 },
                {typeof(global::Models.Msgs.SetIsThirdGuestRspMsg), 181 },
                {typeof(global::Models.Msgs.QuitFightReqMsg), 182 },
                {typeof(global::Models.Msgs.QuitFightRspMsg), 183 },
                {typeof(global::Models.Msgs.NotifyQuitFightMsg), 184 },
                {typeof(global::Models.Msgs.NotifyEnterFightMsg), 185 },
                {typeof(global::Models.Msgs.NotifyLeaveFightMsg), 186 },
                {typeof(global::Models.Msgs.ReportReadyMsg), 187 },
                {typeof(global::Models.Msgs.ReportStandbyMsg), 188 },
                {typeof(global::Models.Msgs.PVPRestoreSyncDataMsg), 189 },
                {typeof(global::Models.Msgs.PVERestoreSyncDataMsg), 190 },
                {typeof(global::Models.Msgs.LastStandModeRestoreSyncDataMsg), 191 },
                {typeof(global::Models.Msgs.NotifyStateChangedMsg), 192 },
                {typeof(global::Models.Msgs.NotifyStateDurationChangedMsg), 193 },
                {typeof(global::Models.Msgs.NotifyGridCellPosExchangeMsg), 194 },
                {typeof(global::Models.Msgs.NotifyGridBatchCellPosExchangeMsg), 195 },
                {typeof(global::Models.Msgs.NotifyGridCellDestroyedMsg), 196 },
                {typeof(global::Models.Msgs.NotifyOverlayGridCellTerrainMsg), 197 },
                {typeof(global::Models.Msgs.NotifyBackoutGridCellTerrainMsg), 198 },
                {typeof(global::Models.Msgs.ConnectLineCellReqMsg), 199 },
                {typeof(global::Models.Msgs.ConnectLineCellRspMsg), 200 },
                {typeof(global::Models.Msgs.NotifyConnectLineCellMsg), 201 },
                {typeof(global::Models.Msgs.NotifyLineCellsDestroyedMsg), 202 },
                {typeof(global::Models.Msgs.FireSkillReqMsg), 203 },
                {typeof(global::Models.Msgs.NotifyFireSkillMsg), 204 },
                {typeof(global::Models.Msgs.FireSkillToPlayerReqMsg), 205 },
                {typeof(global::Models.Msgs.NotifyFireSkillToPlayerMsg), 206 },
                {typeof(global::Models.Msgs.FireSkillToCellReqMsg), 207 },
                {typeof(global::Models.Msgs.NotifyFireSkillToCellMsg), 208 },
                {typeof(global::Models.Msgs.FireSkillToCellsReqMsg), 209 },
                {typeof(global::Models.Msgs.NotifyFireSkillToCellsMsg), 210 },
                {typeof(global::Models.Msgs.FireSkillRspMsg), 211 },
                {typeof(global::Models.Msgs.ReportStalemateMsg), 212 },
                {typeof(global::Models.Msgs.NotifyStalemateChongLieMsg), 213 },
                {typeof(global::Models.Msgs.NotifyStalemateMsg), 214 },
                {typeof(global::Models.Msgs.PVEBuyRebornReqMsg), 215 },
                {typeof(global::Models.Msgs.PVEBuyRebornRspMsg), 216 },
                {typeof(global::Models.Msgs.NotifyGetScoreBombMsg), 217 },
                {typeof(global::Models.Msgs.PVEUseBombReqMsg), 218 },
                {typeof(global::Models.Msgs.PVEUseBombRspMsg), 219 },
                {typeof(global::Models.Msgs.FunModeSettleInfo), 220 },
                {typeof(global::Models.Msgs.NotifyFunModeSettleMsg), 221 },
                {typeof(global::Models.Msgs.CompetitionModeSettleInfo), 222 },
                {typeof(global::Models.Msgs.NotifyCompetitionModeSettleMsg), 223 },
                {typeof(global::Models.Msgs.RoomModeSettleInfo), 224 },
                {typeof(global::Models.Msgs.NotifyRoomModeSettleMsg), 225 },
                {typeof(global::Models.Msgs.FastSpeedModeSettleInfo), 226 },
                {typeof(global::Models.Msgs.NotifyFastSpeedModeSettleMsg), 227 },
                {typeof(global::Models.Msgs.NotifyPVEModeSettleMsg), 228 },
                {typeof(global::Models.Msgs.ContestSettleInfo), 229 },
                {typeof(global::Models.Msgs.NotifyContestSettleMsg), 230 },
                {typeof(global::Models.Msgs.NotifyEnableHuntMsg), 231 },
                {typeof(global::Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsg), 232 },
                {typeof(global::Models.Msgs.LastStandChangeAttackModeReqMsg), 233 },
                {typeof(global::Models.Msgs.LastStandChangeAttackModeRspMsg), 234 },
                {typeof(global::Models.Msgs.NotifyLastStandAttackModeChangedMsg), 235 },
                {typeof(global::Models.Msgs.NotifyLastStandAttackTargetsChangedMsg), 236 },
                {typeof(global::Models.Msgs.NotifyLastStandLaunchAttackMsg), 237 },
                {typeof(global::Models.Msgs.NotifyPlayerOutMsg), 238 },
                {typeof(global::Models.Msgs.NotifyLastStandSettleMsg), 239 },
                {typeof(global::Models.Msgs.NotifyGuideFightSettleMsg), 240 },
                {typeof(global::Models.Msgs.SkipGuideFightReqMsg), 241 },
                {typeof(global::Models.Msgs.SkipGuideFightRspMsg), 242 },
                {typeof(global::Models.Msgs.EnterGameReqMsg), 243 },
                {typeof(global::Models.Msgs.EnterGameRspMsg), 244 },
                {typeof(global::Models.Msgs.LeaveGameReqMsg), 245 },
                {typeof(global::Models.Msgs.LeaveGameRspMsg), 246 },
                {typeof(global::Models.Msgs.UpdateTokenReqMsg), 247 },
                {typeof(global::Models.Msgs.UpdateTokenRspMsg), 248 },
                {typeof(global::Models.Msgs.CreatePlayerReqMsg), 249 },
                {typeof(global::Models.Msgs.CreatePlayerRspMsg), 250 },
                {typeof(global::Models.Msgs.ModifyNickNameReqMsg), 251 },
                {typeof(global::Models.Msgs.ModifyNickNameRspMsg), 252 },
                {typeof(global::Models.Msgs.ModifySexReqMsg), 253 },
                {typeof(global::Models.Msgs.ModifySexRspMsg), 254 },
                {typeof(global::Models.Msgs.ModifyAgeReqMsg), 255 },
                {typeof(global::Models.Msgs.ModifyAgeRspMsg), 256 },
                {typeof(global::Models.Msgs.ModifySignatureReqMsg), 257 },
                {typeof(global::Models.Msgs.ModifySignatureRspMsg), 258 },
                {typeof(global::Models.Msgs.StartFightReqMsg), 259 },
                {typeof(global::Models.Msgs.StartFightRspMsg), 260 },
                {typeof(global::Models.Msgs.StartGuideFightReqMsg), 261 },
                {typeof(global::Models.Msgs.StartGuideFightRspMsg), 262 },
                {typeof(global::Models.Msgs.NotifyStartFightMsg), 263 },
                {typeof(global::Models.Msgs.ReturnFightReqMsg), 264 },
                {typeof(global::Models.Msgs.ReturnFightRspMsg), 265 },
                {typeof(global::Models.Msgs.GMNotifyMsg), 266 },
                {typeof(global::Models.Msgs.UseBuiltinHeadIconReqMsg), 267 },
                {typeof(global::Models.Msgs.UseBuiltinHeadIconRspMsg), 268 },
                {typeof(global::Models.Msgs.UsePhotoHeadIconReqMsg), 269 },
                {typeof(global::Models.Msgs.UsePhotoHeadIconRspMsg), 270 },
                {typeof(global::Models.Msgs.StartFightMatchReqMsg), 271 },
                {typeof(global::Models.Msgs.StartFightMatchRspMsg), 272 },
                {typeof(global::Models.Msgs.StartFightQuickMatchReqMsg), 273 },
                {typeof(global::Models.Msgs.StartFightQuickMatchRspMsg), 274 },
                {typeof(global::Models.Msgs.StopFightMatchReqMsg), 275 },
                {typeof(global::Models.Msgs.StopFightMatchRspMsg), 276 },
                {typeof(global::Models.Msgs.NotifyStartFightMatchMsg), 277 },
                {typeof(global::Models.Msgs.NotifyStopFightMatchMsg), 278 },
                {typeof(global::Models.Msgs.NotifyFightMatchRoundChangedMsg), 279 },
                {typeof(global::Models.Msgs.NotifyFightMatchSuccessMsg), 280 },
                {typeof(global::Models.Msgs.NotifyFightMatchFailMsg), 281 },
                {typeof(global::Models.Msgs.TakeMissionAwardReqMsg), 282 },
                {typeof(global::Models.Msgs.TakeMissionAwardRspMsg), 283 },
                {typeof(global::Models.Msgs.BatchTakeMissionAwardReqMsg), 284 },
                {typeof(global::Models.Msgs.BatchTakeMissionAwardRspMsg), 285 },
                {typeof(global::Models.Msgs.TakeDailyMissionPointAwardReqMsg), 286 },
                {typeof(global::Models.Msgs.TakeDailyMissionPointAwardRspMsg), 287 },
                {typeof(global::Models.Msgs.TakeWeeklyMissionPointAwardReqMsg), 288 },
                {typeof(global::Models.Msgs.TakeWeeklyMissionPointAwardRspMsg), 289 },
                {typeof(global::Models.Msgs.ReportAddMissionProgressReqMsg), 290 },
                {typeof(global::Models.Msgs.ReportAddMissionProgressRspMsg), 291 },
                {typeof(global::Models.Msgs.NotifyMissionsResetMsg), 292 },
                {typeof(global::Models.Msgs.GetPlayerInfoReqMsg), 293 },
                {typeof(global::Models.Msgs.GetPlayerInfoRspMsg), 294 },
                {typeof(global::Models.Msgs.SendChatToPlayerMsg), 295 },
                {typeof(global::Models.Msgs.SendChatToRoomMsg), 296 },
                {typeof(global::Models.Msgs.SendChatToWorldMsg), 297 },
                {typeof(global::Models.Msgs.SendChatToFamilyMsg), 298 },
                {typeof(global::Models.Msgs.SendChatToFightMsg), 299 },
                {typeof(global::Models.Msgs.ReceiveChatMessageMsg), 300 },
                {typeof(global::Models.Msgs.SendChatFailMsg), 301 },
                {typeof(global::Models.Msgs.RemoveMailReqMsg), 302 },
                {typeof(global::Models.Msgs.RemoveMailRspMsg), 303 },
                {typeof(global::Models.Msgs.BatchRemoveMailsReqMsg), 304 },
                {typeof(global::Models.Msgs.BatchRemoveMailsRspMsg), 305 },
                {typeof(global::Models.Msgs.ReadMailReqMsg), 306 },
                {typeof(global::Models.Msgs.ReadMailRspMsg), 307 },
                {typeof(global::Models.Msgs.TakeMailAttachmentsReqMsg), 308 },
                {typeof(global::Models.Msgs.TakeMailAttachmentsRspMsg), 309 },
                {typeof(global::Models.Msgs.NotifyRechargeCompletedMsg), 310 },
                {typeof(global::Models.Msgs.AddRoomReqMsg), 311 },
                {typeof(global::Models.Msgs.AddRoomRspMsg), 312 },
                {typeof(global::Models.Msgs.RebuildRoomReqMsg), 313 },
                {typeof(global::Models.Msgs.RebuildRoomRspMsg), 314 },
                {typeof(global::Models.Msgs.NotifyRebuildRoomMsg), 315 },
                {typeof(global::Models.Msgs.JoinRoomReqMsg), 316 },
                {typeof(global::Models.Msgs.JoinRoomRspMsg), 317 },
                {typeof(global::Models.Msgs.NotifyJoinRoomMsg), 318 },
                {typeof(global::Models.Msgs.LeaveRoomReqMsg), 319 },
                {typeof(global::Models.Msgs.LeaveRoomRspMsg), 320 },
                {typeof(global::Models.Msgs.NotifyLeaveRoomMsg), 321 },
                {typeof(global::Models.Msgs.KickoutRoomMemberReqMsg), 322 },
                {typeof(global::Models.Msgs.KickoutRoomMemberRspMsg), 323 },
                {typeof(global::Models.Msgs.MakeRoomMemberReadyReqMsg), 324 },
                {typeof(global::Models.Msgs.MakeRoomMemberReadyRspMsg), 325 },
                {typeof(global::Models.Msgs.NotifyMakeRoomMemberReadyMsg), 326 },
                {typeof(global::Models.Msgs.MakeRoomMemberNotReadyReqMsg), 327 },
                {typeof(global::Models.Msgs.MakeRoomMemberNotReadyRspMsg), 328 },
                {typeof(global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg), 329 },
                {typeof(global::Models.Msgs.InviteRoomReqMsg), 330 },
                {typeof(global::Models.Msgs.InviteRoomRspMsg), 331 },
                {typeof(global::Models.Msgs.NotifyInvitedByRoomMsg), 332 },
                {typeof(global::Models.Msgs.MoveToRoomMemberReqMsg), 333 },
                {typeof(global::Models.Msgs.MoveToRoomMemberRspMsg), 334 },
                {typeof(global::Models.Msgs.NotifyMoveToRoomMemberMsg), 335 },
                {typeof(global::Models.Msgs.NotifyRoomMemberInfoChangedMsg), 336 },
                {typeof(global::Models.Msgs.RestoreRoomReqMsg), 337 },
                {typeof(global::Models.Msgs.RestoreRoomRspMsg), 338 },
                {typeof(global::Models.Msgs.StartRoomFightReqMsg), 339 },
                {typeof(global::Models.Msgs.StartRoomFightRspMsg), 340 },
                {typeof(global::Models.Msgs.RejectInviteRoomReqMsg), 341 },
                {typeof(global::Models.Msgs.RejectInviteRoomRspMsg), 342 },
                {typeof(global::Models.Msgs.NotifyRejectedInviteByRoomMsg), 343 },
                {typeof(global::Models.Msgs.SelectRoomLineGridFileReqMsg), 344 },
                {typeof(global::Models.Msgs.SelectRoomLineGridFileRspMsg), 345 },
                {typeof(global::Models.Msgs.NotifySelectRoomLineGridFileMsg), 346 },
                {typeof(global::Models.Msgs.ModifySettingsReqMsg), 347 },
                {typeof(global::Models.Msgs.ModifySettingsRspMsg), 348 },
                {typeof(global::Models.Msgs.ModifyEnabledGeoLocationReqMsg), 349 },
                {typeof(global::Models.Msgs.ModifyEnabledGeoLocationRspMsg), 350 },
                {typeof(global::Models.Msgs.BuyGoodsReqMsg), 351 },
                {typeof(global::Models.Msgs.BuyGoodsRspMsg), 352 },
                {typeof(global::Models.Msgs.RefreshStockGoodsesReqMsg), 353 },
                {typeof(global::Models.Msgs.RefreshStockGoodsesRspMsg), 354 },
                {typeof(global::Models.Msgs.NotifyBuyMoneyGoodsMsg), 355 },
                {typeof(global::Models.Msgs.NotifyInitFriendsMsg), 356 },
                {typeof(global::Models.Msgs.AddFriendReqMsg), 357 },
                {typeof(global::Models.Msgs.AddFriendRspMsg), 358 },
                {typeof(global::Models.Msgs.BatchAddFriendReqMsg), 359 },
                {typeof(global::Models.Msgs.BatchAddFriendRspMsg), 360 },
                {typeof(global::Models.Msgs.NotifyFriendAddedByMsg), 361 },
                {typeof(global::Models.Msgs.RemoveFriendReqMsg), 362 },
                {typeof(global::Models.Msgs.RemoveFriendRspMsg), 363 },
                {typeof(global::Models.Msgs.NotifyFriendRemovedByMsg), 364 },
                {typeof(global::Models.Msgs.AcceptAddFriendReqMsg), 365 },
                {typeof(global::Models.Msgs.AcceptAddFriendRspMsg), 366 },
                {typeof(global::Models.Msgs.NotifyAddFriendAcceptedByMsg), 367 },
                {typeof(global::Models.Msgs.RejectAddFriendReqMsg), 368 },
                {typeof(global::Models.Msgs.RejectAddFriendRspMsg), 369 },
                {typeof(global::Models.Msgs.NotifyAddFriendRejectedByMsg), 370 },
                {typeof(global::Models.Msgs.ModifyFriendRemarkReqMsg), 371 },
                {typeof(global::Models.Msgs.ModifyFriendRemarkRspMsg), 372 },
                {typeof(global::Models.Msgs.SearchFriendsReqMsg), 373 },
                {typeof(global::Models.Msgs.SearchFriendsRspMsg), 374 },
                {typeof(global::Models.Msgs.TrackFriendReqMsg), 375 },
                {typeof(global::Models.Msgs.TrackFriendRspMsg), 376 },
                {typeof(global::Models.Msgs.MakeFriendRelationReqMsg), 377 },
                {typeof(global::Models.Msgs.MakeFriendRelationRspMsg), 378 },
                {typeof(global::Models.Msgs.NotifyMakeFriendRelationByMsg), 379 },
                {typeof(global::Models.Msgs.AcceptFriendRelationReqMsg), 380 },
                {typeof(global::Models.Msgs.AcceptFriendRelationRspMsg), 381 },
                {typeof(global::Models.Msgs.NotifyAcceptedFriendRelationByMsg), 382 },
                {typeof(global::Models.Msgs.RejectFriendRelationReqMsg), 383 },
                {typeof(global::Models.Msgs.RejectFriendRelationRspMsg), 384 },
                {typeof(global::Models.Msgs.NotifyRejectedFriendRelationByMsg), 385 },
                {typeof(global::Models.Msgs.RemoveFriendRelationReqMsg), 386 },
                {typeof(global::Models.Msgs.RemoveFriendRelationRspMsg), 387 },
                {typeof(global::Models.Msgs.NotifyRemovedFriendRelationByMsg), 388 },
                {typeof(global::Models.Msgs.NotifyFriendInfoChangedMsg), 389 },
                {typeof(global::Models.Msgs.NotifyFriendIntimacyChangedMsg), 390 },
                {typeof(global::Models.Msgs.NotifyFriendOnlineHintMsg), 391 },
                {typeof(global::Models.Msgs.GetFightReplayDataReqMsg), 392 },
                {typeof(global::Models.Msgs.GetFightReplayDataRspMsg), 393 },
                {typeof(global::Models.Msgs.ReceiveWorldNotificationMsg), 394 },
                {typeof(global::Models.Msgs.NotifyInitBlocksMsg), 395 },
                {typeof(global::Models.Msgs.AddBlockReqMsg), 396 },
                {typeof(global::Models.Msgs.AddBlockRspMsg), 397 },
                {typeof(global::Models.Msgs.RemoveBlockReqMsg), 398 },
                {typeof(global::Models.Msgs.RemoveBlockRspMsg), 399 },
                {typeof(global::Models.Msgs.NotifyBlockInfoChangedMsg), 400 },
                {typeof(global::Models.Msgs.ComplainReqMsg), 401 },
                {typeof(global::Models.Msgs.ComplainRspMsg), 402 },
                {typeof(global::Models.Msgs.GetScoreRanksReqMsg), 403 },
                {typeof(global::Models.Msgs.GetScoreRanksRspMsg), 404 },
                {typeof(global::Models.Msgs.GetDivisionRanksReqMsg), 405 },
                {typeof(global::Models.Msgs.GetDivisionRanksRspMsg), 406 },
                {typeof(global::Models.Msgs.GetPassRanksReqMsg), 407 },
                {typeof(global::Models.Msgs.GetPassRanksRspMsg), 408 },
                {typeof(global::Models.Msgs.GetStarRanksReqMsg), 409 },
                {typeof(global::Models.Msgs.GetStarRanksRspMsg), 410 },
                {typeof(global::Models.Msgs.GetRecommendPlayerInfosReqMsg), 411 },
                {typeof(global::Models.Msgs.GetRecommendPlayerInfosRspMsg), 412 },
                {typeof(global::Models.Msgs.NotifyFightAwardCompletedMsg), 413 },
                {typeof(global::Models.Msgs.TakeSignedinAwardReqMsg), 414 },
                {typeof(global::Models.Msgs.TakeSignedinAwardRspMsg), 415 },
                {typeof(global::Models.Msgs.TakeAccSignedinAwardReqMsg), 416 },
                {typeof(global::Models.Msgs.TakeAccSignedinAwardRspMsg), 417 },
                {typeof(global::Models.Msgs.TakeAchievementAwardReqMsg), 418 },
                {typeof(global::Models.Msgs.TakeAchievementAwardRspMsg), 419 },
                {typeof(global::Models.Msgs.GetAchievementRecordsReqMsg), 420 },
                {typeof(global::Models.Msgs.GetAchievementRecordsRspMsg), 421 },
                {typeof(global::Models.Msgs.UsePropsReqMsg), 422 },
                {typeof(global::Models.Msgs.UsePropsRspMsg), 423 },
                {typeof(global::Models.Msgs.UpLevelPropsCardReqMsg), 424 },
                {typeof(global::Models.Msgs.UpLevelPropsCardRspMsg), 425 },
                {typeof(global::Models.Msgs.DrawPropsCardReqMsg), 426 },
                {typeof(global::Models.Msgs.DrawPropsCardRspMsg), 427 },
                {typeof(global::Models.Msgs.WearPropsCardReqMsg), 428 },
                {typeof(global::Models.Msgs.WearPropsCardRspMsg), 429 },
                {typeof(global::Models.Msgs.UnwearPropsCardReqMsg), 430 },
                {typeof(global::Models.Msgs.UnwearPropsCardRspMsg), 431 },
                {typeof(global::Models.Msgs.SetCurrentPropsCardSuitIndexReqMsg), 432 },
                {typeof(global::Models.Msgs.SetCurrentPropsCardSuitIndexRspMsg), 433 },
                {typeof(global::Models.Msgs.MessageBoardSendReqMsg), 434 },
                {typeof(global::Models.Msgs.MessageBoardSendRspMsg), 435 },
                {typeof(global::Models.Msgs.MessageBoardGetLatestReceivedItemsReqMsg), 436 },
                {typeof(global::Models.Msgs.MessageBoardGetLatestReceivedItemsRspMsg), 437 },
                {typeof(global::Models.Msgs.MessageBoardGetMoreReceivedItemsReqMsg), 438 },
                {typeof(global::Models.Msgs.MessageBoardGetMoreReceivedItemsRspMsg), 439 },
                {typeof(global::Models.Msgs.MessageBoardReadLatestReceivedItemsReqMsg), 440 },
                {typeof(global::Models.Msgs.MessageBoardReadLatestReceivedItemsRspMsg), 441 },
                {typeof(global::Models.Msgs.MessageBoardRemoveReceivedItemReqMsg), 442 },
                {typeof(global::Models.Msgs.MessageBoardRemoveReceivedItemRspMsg), 443 },
                {typeof(global::Models.Msgs.MessageBoardClearReceivedItemsReqMsg), 444 },
                {typeof(global::Models.Msgs.MessageBoardClearReceivedItemsRspMsg), 445 },
                {typeof(global::Models.Msgs.MessageBoardGetMoreOtherReceivedItemsReqMsg), 446 },
                {typeof(global::Models.Msgs.MessageBoardGetMoreOtherReceivedItemsRspMsg), 447 },
                {typeof(global::Models.Msgs.MessageBoardLikeReqMsg), 448 },
                {typeof(global::Models.Msgs.MessageBoardLikeRspMsg), 449 },
                {typeof(global::Models.Msgs.MessageBoardMakeTopReqMsg), 450 },
                {typeof(global::Models.Msgs.MessageBoardMakeTopRspMsg), 451 },
                {typeof(global::Models.Msgs.GetLineGridRaceReqMsg), 452 },
                {typeof(global::Models.Msgs.GetLineGridRaceRspMsg), 453 },
                {typeof(global::Models.Msgs.GetLineGridRaceRanksReqMsg), 454 },
                {typeof(global::Models.Msgs.GetLineGridRaceRanksRspMsg), 455 },
                {typeof(global::Models.Msgs.UnlockBoxReqMsg), 456 },
                {typeof(global::Models.Msgs.UnlockBoxRspMsg), 457 },
                {typeof(global::Models.Msgs.OpenBoxReqMsg), 458 },
                {typeof(global::Models.Msgs.OpenBoxRspMsg), 459 },
                {typeof(global::Models.Msgs.GetPhotosReqMsg), 460 },
                {typeof(global::Models.Msgs.GetPhotosRspMsg), 461 },
                {typeof(global::Models.Msgs.AddPhotoReqMsg), 462 },
                {typeof(global::Models.Msgs.AddPhotoRspMsg), 463 },
                {typeof(global::Models.Msgs.RemovePhotoReqMsg), 464 },
                {typeof(global::Models.Msgs.RemovePhotoRspMsg), 465 },
                {typeof(global::Models.Msgs.LikePhotoReqMsg), 466 },
                {typeof(global::Models.Msgs.LikePhotoRspMsg), 467 },
                {typeof(global::Models.Msgs.ResotreContestReqMsg), 468 },
                {typeof(global::Models.Msgs.ResotreContestRspMsg), 469 },
                {typeof(global::Models.Msgs.GetRegisteringContestsReqMsg), 470 },
                {typeof(global::Models.Msgs.GetRegisteringContestsRspMsg), 471 },
                {typeof(global::Models.Msgs.RegisterContestReqMsg), 472 },
                {typeof(global::Models.Msgs.RegisterContestRspMsg), 473 },
                {typeof(global::Models.Msgs.UnregisterContestReqMsg), 474 },
                {typeof(global::Models.Msgs.UnregisterContestRspMsg), 475 },
                {typeof(global::Models.Msgs.NotifyContestReadyMsg), 476 },
                {typeof(global::Models.Msgs.NotifyContestStartedMsg), 477 },
                {typeof(global::Models.Msgs.NotifyContestRoundStartedMsg), 478 },
                {typeof(global::Models.Msgs.NotifyContestRoundFinishedMsg), 479 },
                {typeof(global::Models.Msgs.NotifyContestSettlementMsg), 480 },
                {typeof(global::Models.Msgs.NotifyContestPassiveWarningMsg), 481 },
                {typeof(global::Models.Msgs.NotifyContestAbnormalWarningMsg), 482 },
                {typeof(global::Models.Msgs.GetContestPresentReqMsg), 483 },
                {typeof(global::Models.Msgs.GetContestPresentRspMsg), 484 },
                {typeof(global::Models.Msgs.TakeVipDailyAwardReqMsg), 485 },
                {typeof(global::Models.Msgs.TakeVipDailyAwardRspMsg), 486 },
                {typeof(global::Models.Msgs.TakeVipWeeklyAwardReqMsg), 487 },
                {typeof(global::Models.Msgs.TakeVipWeeklyAwardRspMsg), 488 },
                {typeof(global::Models.Msgs.CreateFamilyReqMsg), 489 },
                {typeof(global::Models.Msgs.CreateFamilyRspMsg), 490 },
                {typeof(global::Models.Msgs.JoinFamilyReqMsg), 491 },
                {typeof(global::Models.Msgs.JoinFamilyRspMsg), 492 },
                {typeof(global::Models.Msgs.BatchJoinFamiliesReqMsg), 493 },
                {typeof(global::Models.Msgs.BatchJoinFamiliesRspMsg), 494 },
                {typeof(global::Models.Msgs.LeaveFamilyReqMsg), 495 },
                {typeof(global::Models.Msgs.LeaveFamilyRspMsg), 496 },
                {typeof(global::Models.Msgs.AcceptJoinFamilyRequestReqMsg), 497 },
                {typeof(global::Models.Msgs.AcceptJoinFamilyRequestRspMsg), 498 },
                {typeof(global::Models.Msgs.RejectJoinFamilyRequestReqMsg), 499 },
                {typeof(global::Models.Msgs.RejectJoinFamilyRequestRspMsg), 500 },
                {typeof(global::Models.Msgs.KickoutFamilyReqMsg), 501 },
                {typeof(global::Models.Msgs.KickoutFamilyRspMsg), 502 },
                {typeof(global::Models.Msgs.ModifyFamilyIdentityReqMsg), 503 },
                {typeof(global::Models.Msgs.ModifyFamilyIdentityRspMsg), 504 },
                {typeof(global::Models.Msgs.SearchFamiliesReqMsg), 505 },
                {typeof(global::Models.Msgs.SearchFamiliesRspMsg), 506 },
                {typeof(global::Models.Msgs.NotifyJoinFamilyMsg), 507 },
                {typeof(global::Models.Msgs.NotifyKickedoutFamilyMsg), 508 },
                {typeof(global::Models.Msgs.ModifyFamilyNameReqMsg), 509 },
                {typeof(global::Models.Msgs.ModifyFamilyNameRspMsg), 510 },
                {typeof(global::Models.Msgs.InviteJoinMyFamilyReqMsg), 511 },
                {typeof(global::Models.Msgs.InviteJoinMyFamilyRspMsg), 512 },
                {typeof(global::Models.Msgs.AcceptJoinFamilyInviteReqMsg), 513 },
                {typeof(global::Models.Msgs.AcceptJoinFamilyInviteRspMsg), 514 },
                {typeof(global::Models.Msgs.RejectJoinFamilyInviteReqMsg), 515 },
                {typeof(global::Models.Msgs.RejectJoinFamilyInviteRspMsg), 516 },
                {typeof(global::Models.Msgs.SystemMessageJoinFamilyMsg), 517 },
                {typeof(global::Models.Msgs.SystemMessageModifyFamilyIdentityMsg), 518 },
                {typeof(global::Models.Msgs.SystemMessageLeaveFamilyMsg), 519 },
                {typeof(global::Models.Msgs.SystemMessageOpenFamilyVipMsg), 520 },
                {typeof(global::Models.Msgs.SystemMessageFamilyVipExpiredMsg), 521 },
                {typeof(global::Models.Msgs.UseHeadFrameReqMsg), 522 },
                {typeof(global::Models.Msgs.UseHeadFrameRspMsg), 523 },
                {typeof(global::Models.Msgs.UseDisguiseReqMsg), 524 },
                {typeof(global::Models.Msgs.UseDisguiseRspMsg), 525 },
                {typeof(global::Models.Msgs.ModifyRoleFashionReqMsg), 526 },
                {typeof(global::Models.Msgs.ModifyRoleFashionRspMsg), 527 },
                {typeof(global::Models.Msgs.TakeChapterCoverAwardReqMsg), 528 },
                {typeof(global::Models.Msgs.TakeChapterCoverAwardRspMsg), 529 },
                {typeof(global::Models.Msgs.GivePowerToFriendReqMsg), 530 },
                {typeof(global::Models.Msgs.GivePowerToFriendRspMsg), 531 },
                {typeof(global::Models.Msgs.AcceptPowerFromFriendReqMsg), 532 },
                {typeof(global::Models.Msgs.AcceptPowerFromFriendRspMsg), 533 },
                {typeof(global::Models.Msgs.LikeReqMsg), 534 },
                {typeof(global::Models.Msgs.LikeRspMsg), 535 },
                {typeof(global::Models.Msgs.FinishGuideReqMsg), 536 },
                {typeof(global::Models.Msgs.FinishGuideRspMsg), 537 },
                {typeof(global::Models.Msgs.AddPayOrderReqMsg), 538 },
                {typeof(global::Models.Msgs.AddPayOrderRspMsg), 539 },
                {typeof(global::Models.Msgs.TakeDefaultRoleReqMsg), 540 },
                {typeof(global::Models.Msgs.TakeDefaultRoleRspMsg), 541 },
                {typeof(global::Models.Msgs.ReportOperationMsg), 542 },
                {typeof(global::Models.Msgs.RemoveHintReqMsg), 543 },
                {typeof(global::Models.Msgs.RemoveHintRspMsg), 544 },
                {typeof(global::Models.Msgs.SendSmsAuthCodeReqMsg), 545 },
                {typeof(global::Models.Msgs.SendSmsAuthCodeRspMsg), 546 },
                {typeof(global::Models.Msgs.ConfirmPayOrderReqMsg), 547 },
                {typeof(global::Models.Msgs.ConfirmPayOrderRspMsg), 548 },
                {typeof(global::Models.Msgs.ClientSyncUpdateMsg), 549 },
                {typeof(global::Models.Msgs.ClientSyncIntKeyDictionaryAddMsg), 550 },
                {typeof(global::Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsg), 551 },
                {typeof(global::Models.Msgs.ClientSyncLongKeyDictionaryAddMsg), 552 },
                {typeof(global::Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsg), 553 },
                {typeof(global::Models.Msgs.ClientSyncStrKeyDictionaryAddMsg), 554 },
                {typeof(global::Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsg), 555 },
                {typeof(global::Models.Msgs.ClientSyncListAddMsg), 556 },
                {typeof(global::Models.Msgs.ClientSyncListRemoveMsg), 557 },
                {typeof(global::Network.WsNetPackage), 558 },
            };
        }

        /// <summary>
        /// Resolves a formatter in two steps, Type to key through the table, then key to a new
        /// formatter through the switch. Example: typeof(List&lt;int&gt;) finds key 5, and case 5
        /// returns a new ListFormatter&lt;int&gt;. The return type is object, so the caller has to
        /// cast the result to the formatter type for t. If a key and its case ever name different
        /// types, nothing here notices. A new instance is built on every call, and nothing in this
        /// class caches it.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            // Receives the table value and is read only when TryGetValue succeeds.
            int key;
            // Any type absent from the table returns null, not an exception. That includes int,
            // long and string themselves, a subclass of a listed type, List<RoomMember> (only the
            // array RoomMember[] is listed) and long[][] (only the rectangular long[,] is listed).
            // A null t is not handled here, since Dictionary.TryGetValue throws
            // ArgumentNullException for a null key.
            if (!lookup.TryGetValue(t, out key)) return null;

            // Every number stored in the table has a case with the same label here, so a
            // successful lookup always builds a formatter. The pairing rests on the table and this
            // switch agreeing number by number, and nothing checks it. A key whose case names a
            // different type would quietly return a formatter for the wrong type.
            switch (key)
            {
                // Keys 0 to 39 are collection shapes served by MessagePack's own generic
                // formatters. Such a formatter handles the container, and each element goes
                // through the formatter the resolver supplies for the element type. For
                // FightMatchMember that element formatter is key 107 of this same table.
                case 0: return new global::MessagePack.Formatters.ListFormatter<global::Models.FightMatchMember>();
                // FightMatchGroup, the element type here, is itself listed at key 108, so both the
                // list and each element resolve from this table.
                case 1: return new global::MessagePack.Formatters.ListFormatter<global::Models.FightMatchGroup>();
                // Element type FightMatchTeam is key 109, the last of the three fight-match
                // element entries.
                case 2: return new global::MessagePack.Formatters.ListFormatter<global::Models.FightMatchTeam>();
                // String keys and int values. Neither string nor int has an entry in this table,
                // so GetFormatter by itself returns null for those two types.
                case 3: return new global::MessagePack.Formatters.DictionaryFormatter<string, int>();
                // DropResult elements are served by case 100.
                case 4: return new global::MessagePack.Formatters.ListFormatter<global::Models.DropResult>();
                // List<int> here and List<long> at case 17 are separate keys although both hold
                // integers. A List<short> or List<uint> matches neither and returns null.
                case 5: return new global::MessagePack.Formatters.ListFormatter<int>();
                // Key 6 is the rectangular array long[,], and this formatter covers exactly two
                // dimensions. A long[,,] or a jagged long[][] is a different Type with no entry,
                // so it gets null.
                case 6: return new global::MessagePack.Formatters.TwoDimensionalArrayFormatter<long>();
                // Long keys and LineCell values, with LineCell at key 119. Only the exact closed
                // type Dictionary<long, LineCell> matches, not another dictionary class holding
                // the same pairs.
                case 7: return new global::MessagePack.Formatters.DictionaryFormatter<long, global::Models.LineCell>();
                // A SortedList, not a Dictionary, so the collection keeps its LineGrid values
                // ordered by their int key. LineGrid itself is key 120.
                case 8: return new global::MessagePack.Formatters.SortedListFormatter<int, global::Models.LineGrid>();
                // The three fight-context lists at keys 9 to 11 pair with element entries 117, 139
                // and 142.
                case 9: return new global::MessagePack.Formatters.ListFormatter<global::Models.LastStandModeFightContext>();
                case 10: return new global::MessagePack.Formatters.ListFormatter<global::Models.PVEFightContext>();
                case 11: return new global::MessagePack.Formatters.ListFormatter<global::Models.PVPFightContext>();
                // LinePoint elements are case 118. The pair type LinePointPair at 125 has no list
                // entry.
                case 12: return new global::MessagePack.Formatters.ListFormatter<global::Models.LinePoint>();
                // The element type lives in Models.Msgs rather than Models. Its own formatter is
                // case 148, under AppCore.Formatters.Models.Msgs.
                case 13: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.LineCellPositionExchangeInfo>();
                // ReplayRecord elements are case 152, next to the replay detail records at 145 to
                // 151.
                case 14: return new global::MessagePack.Formatters.ListFormatter<global::Models.ReplayRecord>();
                // Keys 15 and 16 are one-dimensional arrays, not lists, and use ArrayFormatter.
                // RoomMember and RoomTeam themselves are keys 154 and 155.
                case 15: return new global::MessagePack.Formatters.ArrayFormatter<global::Models.RoomMember>();
                case 16: return new global::MessagePack.Formatters.ArrayFormatter<global::Models.RoomTeam>();
                // Paired with List<int> at case 5. Each closed generic List is its own key, so
                // neither can stand in for the other.
                case 17: return new global::MessagePack.Formatters.ListFormatter<long>();
                // EntityIdPair elements are case 124.
                case 18: return new global::MessagePack.Formatters.ListFormatter<global::Models.EntityIdPair>();
                // The settle-info lists at 19 to 23 pair with element entries 220, 222, 224, 226
                // and 229. Each of those element cases sits just before a notify message case in
                // the switch.
                case 19: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.FunModeSettleInfo>();
                case 20: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.CompetitionModeSettleInfo>();
                case 21: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.RoomModeSettleInfo>();
                case 22: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.FastSpeedModeSettleInfo>();
                case 23: return new global::MessagePack.Formatters.ListFormatter<global::Models.Msgs.ContestSettleInfo>();
                // List<string>. The string element type has no key in this table.
                case 24: return new global::MessagePack.Formatters.ListFormatter<string>();
                // Friend elements are case 112, and the PlayerInfo elements of the next list are
                // case 86.
                case 25: return new global::MessagePack.Formatters.ListFormatter<global::Models.Friend>();
                case 26: return new global::MessagePack.Formatters.ListFormatter<global::Models.PlayerInfo>();
                // Block elements are case 87, one key after PlayerInfo.
                case 27: return new global::MessagePack.Formatters.ListFormatter<global::Models.Block>();
                // The rank lists at 28 to 31 pair with ScoreRank 160, DivisionRank 99, PassRank
                // 130 and StarRank 161, which are not in the same order as the lists.
                case 28: return new global::MessagePack.Formatters.ListFormatter<global::Models.ScoreRank>();
                case 29: return new global::MessagePack.Formatters.ListFormatter<global::Models.DivisionRank>();
                case 30: return new global::MessagePack.Formatters.ListFormatter<global::Models.PassRank>();
                case 31: return new global::MessagePack.Formatters.ListFormatter<global::Models.StarRank>();
                // RecommendPlayerInfo elements are case 144.
                case 32: return new global::MessagePack.Formatters.ListFormatter<global::Models.RecommendPlayerInfo>();
                // A string-keyed map whose values are AchievementRecord, key 85.
                case 33: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Models.AchievementRecord>();
                // MessageBoardItem elements are case 127. MessageBoardLimit at 128 has no
                // collection entry.
                case 34: return new global::MessagePack.Formatters.ListFormatter<global::Models.MessageBoardItem>();
                // LineGridRace elements are case 123. PersonalLineGridRace at 131 has no list
                // entry.
                case 35: return new global::MessagePack.Formatters.ListFormatter<global::Models.LineGridRace>();
                // A long-keyed map of Photo, key 132. It has the same key shape as the LineCell
                // map at case 7 but is a different closed type with its own entry.
                case 36: return new global::MessagePack.Formatters.DictionaryFormatter<long, global::Models.Photo>();
                // ContestRank elements are case 97, and the Contest list that follows uses case
                // 96.
                case 37: return new global::MessagePack.Formatters.ListFormatter<global::Models.ContestRank>();
                case 38: return new global::MessagePack.Formatters.ListFormatter<global::Models.Contest>();
                // The last collection entry. FamilySearchResult elements are case 106.
                case 39: return new global::MessagePack.Formatters.ListFormatter<global::Models.FamilySearchResult>();
                // From 40 on, each case returns a class from AppCore.Formatters whose namespace
                // repeats that of the served type, so AppCore.ShareType maps to
                // AppCore.Formatters.AppCore.ShareTypeFormatter. These names are written without
                // global::, so AppCore is resolved from the enclosing AppCore.Resolvers outward.
                // The table keys use global:: and start from the root.
                case 40: return new AppCore.Formatters.AppCore.ShareTypeFormatter();
                case 41: return new AppCore.Formatters.Models.AchievementStateFormatter();
                case 42: return new AppCore.Formatters.Models.SexFormatter();
                // BaseTypes.ClientOperatingSystem lies outside Models and follows the same rule,
                // so its formatter sits in AppCore.Formatters.BaseTypes.
                case 43: return new AppCore.Formatters.BaseTypes.ClientOperatingSystemFormatter();
                case 44: return new AppCore.Formatters.Models.BoxStateFormatter();
                case 45: return new AppCore.Formatters.Models.ChapterCoverStateFormatter();
                case 46: return new AppCore.Formatters.Models.FamilyIdentityFormatter();
                case 47: return new AppCore.Formatters.Models.ChatTypeFormatter();
                case 48: return new AppCore.Formatters.Models.ContestStateFormatter();
                case 49: return new AppCore.Formatters.Models.DisguiseTypeFormatter();
                case 50: return new AppCore.Formatters.Models.DropTypeFormatter();
                case 51: return new AppCore.Formatters.Models.FriendStateFormatter();
                case 52: return new AppCore.Formatters.Models.FriendRelationFormatter();
                case 53: return new AppCore.Formatters.Models.FriendRelationStateFormatter();
                case 54: return new AppCore.Formatters.Models.HintTypeFormatter();
                case 55: return new AppCore.Formatters.Models.LastStandAttackModeFormatter();
                // Types from Models.Interface keep that extra namespace level, giving
                // AppCore.Formatters.Models.Interface. Terrain at case 70 does the same.
                case 56: return new AppCore.Formatters.Models.Interface.LineCellStateFormatter();
                case 57: return new AppCore.Formatters.Models.Interface.LineCellConnectMethodFormatter();
                case 58: return new AppCore.Formatters.Models.MailStateFormatter();
                case 59: return new AppCore.Formatters.Models.MissionStateFormatter();
                case 60: return new AppCore.Formatters.Models.ImageStateFormatter();
                case 61: return new AppCore.Formatters.Models.PlayerTypeFormatter();
                case 62: return new AppCore.Formatters.Models.PveLevelCollectTypeFormatter();
                case 63: return new AppCore.Formatters.Models.RecommendPlayerTagFormatter();
                case 64: return new AppCore.Formatters.Models.ReplayRecordTypeFormatter();
                case 65: return new AppCore.Formatters.Models.GameModeFormatter();
                case 66: return new AppCore.Formatters.Models.GameTypeFormatter();
                case 67: return new AppCore.Formatters.Models.RoomMemberStateFormatter();
                case 68: return new AppCore.Formatters.Models.PropsModeOptionFormatter();
                case 69: return new AppCore.Formatters.Models.AccountTypeFormatter();
                case 70: return new AppCore.Formatters.Models.Interface.TerrainFormatter();
                // Key 71 is the nested type DestroyedReason inside
                // Models.Msgs.NotifyLineCellsDestroyedMsg. Its formatter path leaves out the
                // enclosing class and sits directly in AppCore.Formatters.Models.Msgs.
                case 71: return new AppCore.Formatters.Models.Msgs.DestroyedReasonFormatter();
                case 72: return new AppCore.Formatters.Models.MissionTypeFormatter();
                case 73: return new AppCore.Formatters.Models.StockGoodsTypeFormatter();
                case 74: return new AppCore.Formatters.Models.WorldNotificationTypeFormatter();
                case 75: return new AppCore.Formatters.Models.ComplainReasonFormatter();
                case 76: return new AppCore.Formatters.Models.ScoreRankTypeFormatter();
                case 77: return new AppCore.Formatters.Models.DivisionRankTypeFormatter();
                case 78: return new AppCore.Formatters.Models.PassRankTypeFormatter();
                case 79: return new AppCore.Formatters.Models.StarRankTypeFormatter();
                case 80: return new AppCore.Formatters.Models.PropsPackageTypeFormatter();
                case 81: return new AppCore.Formatters.Models.ContestTypeFormatter();
                case 82: return new AppCore.Formatters.Models.OperationLogReasonFormatter();
                // ShareCode at 83 and Common.Command at 84 close the run that began at 40.
                // Command's formatter is under AppCore.Formatters.Common.
                case 83: return new AppCore.Formatters.AppCore.ShareCodeFormatter();
                case 84: return new AppCore.Formatters.Common.CommandFormatter();
                // Keys 85 to 165 are Models types, plus LineCellPositionExchangeInfo from
                // Models.Msgs at 148. Many of them are also element types for the collection cases
                // 0 to 39. For instance, AchievementRecord here is the value type of the
                // dictionary at case 33.
                case 85: return new AppCore.Formatters.Models.AchievementRecordFormatter();
                case 86: return new AppCore.Formatters.Models.PlayerInfoFormatter();
                case 87: return new AppCore.Formatters.Models.BlockFormatter();
                case 88: return new AppCore.Formatters.Models.BoxFormatter();
                case 89: return new AppCore.Formatters.Models.BoxAwardLimitFormatter();
                case 90: return new AppCore.Formatters.Models.BoxLimitFormatter();
                case 91: return new AppCore.Formatters.Models.BuffFormatter();
                case 92: return new AppCore.Formatters.Models.ChapterCoverFormatter();
                case 93: return new AppCore.Formatters.Models.ChapterElementFormatter();
                case 94: return new AppCore.Formatters.Models.ChatContactFormatter();
                case 95: return new AppCore.Formatters.Models.ChatMessageFormatter();
                case 96: return new AppCore.Formatters.Models.ContestFormatter();
                case 97: return new AppCore.Formatters.Models.ContestRankFormatter();
                case 98: return new AppCore.Formatters.Models.DisguiseFormatter();
                case 99: return new AppCore.Formatters.Models.DivisionRankFormatter();
                case 100: return new AppCore.Formatters.Models.DropResultFormatter();
                case 101: return new AppCore.Formatters.Models.FamilyFormatter();
                case 102: return new AppCore.Formatters.Models.FamilyJoinInviteFormatter();
                case 103: return new AppCore.Formatters.Models.FamilyJoinRequestFormatter();
                case 104: return new AppCore.Formatters.Models.FamilyLogFormatter();
                case 105: return new AppCore.Formatters.Models.FamilyMemberFormatter();
                case 106: return new AppCore.Formatters.Models.FamilySearchResultFormatter();
                // FightMatchMember, FightMatchGroup and FightMatchTeam at 107 to 109 are the
                // element formatters for the lists at cases 0 to 2. FightMatchRound at 110 has no
                // list entry.
                case 107: return new AppCore.Formatters.Models.FightMatchMemberFormatter();
                case 108: return new AppCore.Formatters.Models.FightMatchGroupFormatter();
                case 109: return new AppCore.Formatters.Models.FightMatchTeamFormatter();
                case 110: return new AppCore.Formatters.Models.FightMatchRoundFormatter();
                case 111: return new AppCore.Formatters.Models.FightResultFormatter();
                case 112: return new AppCore.Formatters.Models.FriendFormatter();
                case 113: return new AppCore.Formatters.Models.FriendPowerRecordFormatter();
                case 114: return new AppCore.Formatters.Models.GoodsLimitFormatter();
                case 115: return new AppCore.Formatters.Models.HeadFrameFormatter();
                case 116: return new AppCore.Formatters.Models.HintFormatter();
                // LastStandModeFightContext serves single values and, as elements, the list at
                // case 9.
                case 117: return new AppCore.Formatters.Models.LastStandModeFightContextFormatter();
                case 118: return new AppCore.Formatters.Models.LinePointFormatter();
                // LineCell and LineGrid, 119 and 120, are the value formatters for the LineCell
                // dictionary at case 7 and the LineGrid sorted list at case 8.
                case 119: return new AppCore.Formatters.Models.LineCellFormatter();
                case 120: return new AppCore.Formatters.Models.LineGridFormatter();
                case 121: return new AppCore.Formatters.Models.LastStandModeRestoreFightSyncDataFormatter();
                case 122: return new AppCore.Formatters.Models.LikeLimitFormatter();
                case 123: return new AppCore.Formatters.Models.LineGridRaceFormatter();
                case 124: return new AppCore.Formatters.Models.EntityIdPairFormatter();
                case 125: return new AppCore.Formatters.Models.LinePointPairFormatter();
                case 126: return new AppCore.Formatters.Models.MailFormatter();
                case 127: return new AppCore.Formatters.Models.MessageBoardItemFormatter();
                case 128: return new AppCore.Formatters.Models.MessageBoardLimitFormatter();
                case 129: return new AppCore.Formatters.Models.MissionRecordFormatter();
                case 130: return new AppCore.Formatters.Models.PassRankFormatter();
                case 131: return new AppCore.Formatters.Models.PersonalLineGridRaceFormatter();
                case 132: return new AppCore.Formatters.Models.PhotoFormatter();
                // Player at 133 has no collection entry. Only a bare Player value resolves here.
                case 133: return new AppCore.Formatters.Models.PlayerFormatter();
                case 134: return new AppCore.Formatters.Models.PropsCardFormatter();
                case 135: return new AppCore.Formatters.Models.PropsCardSuitFormatter();
                case 136: return new AppCore.Formatters.Models.PropsRecordFormatter();
                case 137: return new AppCore.Formatters.Models.PropsSkillStatusFormatter();
                case 138: return new AppCore.Formatters.Models.PveTargetCompletionFormatter();
                // PVEFightContext is the element formatter for the list at case 10.
                // PVPFightContext at 142 does the same for case 11.
                case 139: return new AppCore.Formatters.Models.PVEFightContextFormatter();
                case 140: return new AppCore.Formatters.Models.PVELevelRecordFormatter();
                case 141: return new AppCore.Formatters.Models.PVERestoreFightSyncDataFormatter();
                case 142: return new AppCore.Formatters.Models.PVPFightContextFormatter();
                case 143: return new AppCore.Formatters.Models.PVPRestoreFightSyncDataFormatter();
                case 144: return new AppCore.Formatters.Models.RecommendPlayerInfoFormatter();
                case 145: return new AppCore.Formatters.Models.FireSkillRecordFormatter();
                case 146: return new AppCore.Formatters.Models.ConnectCellRecordFormatter();
                case 147: return new AppCore.Formatters.Models.ZhaDanSkillRecordFormatter();
                // The one Models.Msgs type inside the Models run, and the element formatter of the
                // list at case 13.
                case 148: return new AppCore.Formatters.Models.Msgs.LineCellPositionExchangeInfoFormatter();
                case 149: return new AppCore.Formatters.Models.GridCellPosChangedRecordFormatter();
                case 150: return new AppCore.Formatters.Models.GridCellDestroyedRecordFormatter();
                case 151: return new AppCore.Formatters.Models.GridCellReBornRecordFormatter();
                // ReplayRecord is the element formatter for the list at case 14. FightRecord
                // follows at 153.
                case 152: return new AppCore.Formatters.Models.ReplayRecordFormatter();
                case 153: return new AppCore.Formatters.Models.FightRecordFormatter();
                // RoomMember and RoomTeam, 154 and 155, are the element formatters for the arrays
                // at cases 15 and 16.
                case 154: return new AppCore.Formatters.Models.RoomMemberFormatter();
                case 155: return new AppCore.Formatters.Models.RoomTeamFormatter();
                case 156: return new AppCore.Formatters.Models.RoomOptionFormatter();
                case 157: return new AppCore.Formatters.Models.RoomFormatter();
                case 158: return new AppCore.Formatters.Models.RoomInviteInfoFormatter();
                case 159: return new AppCore.Formatters.Models.RoomRejectInviteInfoFormatter();
                case 160: return new AppCore.Formatters.Models.ScoreRankFormatter();
                case 161: return new AppCore.Formatters.Models.StarRankFormatter();
                case 162: return new AppCore.Formatters.Models.StockGoodsFormatter();
                // Keys 163 to 165 are the test message types in Models, placed before the
                // Models.Msgs messages. Nothing in this class treats them differently from other
                // entries.
                case 163: return new AppCore.Formatters.Models.IntKeySyncDictionaryTestMsgFormatter();
                case 164: return new AppCore.Formatters.Models.StrKeySyncDictionaryTestMsgFormatter();
                case 165: return new AppCore.Formatters.Models.SyncListTestMsgFormatter();
                // Keys 166 to 557 are Models.Msgs message types. Request and response types sit at
                // adjacent keys, such as PingReqMsg 166 and PingRspMsg 167. That adjacency is only
                // layout, because each lookup uses just the one number stored for the exact type.
                case 166: return new AppCore.Formatters.Models.Msgs.PingReqMsgFormatter();
                case 167: return new AppCore.Formatters.Models.Msgs.PingRspMsgFormatter();
                case 168: return new AppCore.Formatters.Models.Msgs.RegistReqMsgFormatter();
                case 169: return new AppCore.Formatters.Models.Msgs.RegistRspMsgFormatter();
                // Account messages run from 168 to 181 in Req and Rsp pairs.
                // GetFormatter(typeof(Models.Msgs.LoginReqMsg)) finds 170 and ends here, while
                // LoginRspMsg finds 171.
                case 170: return new AppCore.Formatters.Models.Msgs.LoginReqMsgFormatter();
                case 171: return new AppCore.Formatters.Models.Msgs.LoginRspMsgFormatter();
                case 172: return new AppCore.Formatters.Models.Msgs.BindMobileReqMsgFormatter();
                case 173: return new AppCore.Formatters.Models.Msgs.BindMobileRspMsgFormatter();
                case 174: return new AppCore.Formatters.Models.Msgs.RebindMobileReqMsgFormatter();
                case 175: return new AppCore.Formatters.Models.Msgs.RebindMobileRspMsgFormatter();
                case 176: return new AppCore.Formatters.Models.Msgs.ModifyPasswordReqMsgFormatter();
                case 177: return new AppCore.Formatters.Models.Msgs.ModifyPasswordRspMsgFormatter();
                case 178: return new AppCore.Formatters.Models.Msgs.AuthenticateRealNameReqMsgFormatter();
                case 179: return new AppCore.Formatters.Models.Msgs.AuthenticateRealNameRspMsgFormatter();
                case 180: return new AppCore.Formatters.Models.Msgs.SetIsThirdGuestReqMsgFormatter();
                case 181: return new AppCore.Formatters.Models.Msgs.SetIsThirdGuestRspMsgFormatter();
                // Fight-session messages start at 182. A Req, a Rsp and a Notify for the same
                // action are three separate types, as 182, 183 and 184 show, each with its own
                // key.
                case 182: return new AppCore.Formatters.Models.Msgs.QuitFightReqMsgFormatter();
                case 183: return new AppCore.Formatters.Models.Msgs.QuitFightRspMsgFormatter();
                case 184: return new AppCore.Formatters.Models.Msgs.NotifyQuitFightMsgFormatter();
                case 185: return new AppCore.Formatters.Models.Msgs.NotifyEnterFightMsgFormatter();
                case 186: return new AppCore.Formatters.Models.Msgs.NotifyLeaveFightMsgFormatter();
                case 187: return new AppCore.Formatters.Models.Msgs.ReportReadyMsgFormatter();
                case 188: return new AppCore.Formatters.Models.Msgs.ReportStandbyMsgFormatter();
                // The restore-sync messages at 189 to 191 are distinct from the restore-fight sync
                // data models at 121, 141 and 143, and each has its own key and formatter.
                case 189: return new AppCore.Formatters.Models.Msgs.PVPRestoreSyncDataMsgFormatter();
                case 190: return new AppCore.Formatters.Models.Msgs.PVERestoreSyncDataMsgFormatter();
                case 191: return new AppCore.Formatters.Models.Msgs.LastStandModeRestoreSyncDataMsgFormatter();
                case 192: return new AppCore.Formatters.Models.Msgs.NotifyStateChangedMsgFormatter();
                case 193: return new AppCore.Formatters.Models.Msgs.NotifyStateDurationChangedMsgFormatter();
                case 194: return new AppCore.Formatters.Models.Msgs.NotifyGridCellPosExchangeMsgFormatter();
                case 195: return new AppCore.Formatters.Models.Msgs.NotifyGridBatchCellPosExchangeMsgFormatter();
                case 196: return new AppCore.Formatters.Models.Msgs.NotifyGridCellDestroyedMsgFormatter();
                case 197: return new AppCore.Formatters.Models.Msgs.NotifyOverlayGridCellTerrainMsgFormatter();
                case 198: return new AppCore.Formatters.Models.Msgs.NotifyBackoutGridCellTerrainMsgFormatter();
                case 199: return new AppCore.Formatters.Models.Msgs.ConnectLineCellReqMsgFormatter();
                case 200: return new AppCore.Formatters.Models.Msgs.ConnectLineCellRspMsgFormatter();
                case 201: return new AppCore.Formatters.Models.Msgs.NotifyConnectLineCellMsgFormatter();
                // Reached for NotifyLineCellsDestroyedMsg itself, key 202. The nested
                // DestroyedReason type has its own key, 71, and its own case.
                case 202: return new AppCore.Formatters.Models.Msgs.NotifyLineCellsDestroyedMsgFormatter();
                case 203: return new AppCore.Formatters.Models.Msgs.FireSkillReqMsgFormatter();
                case 204: return new AppCore.Formatters.Models.Msgs.NotifyFireSkillMsgFormatter();
                case 205: return new AppCore.Formatters.Models.Msgs.FireSkillToPlayerReqMsgFormatter();
                case 206: return new AppCore.Formatters.Models.Msgs.NotifyFireSkillToPlayerMsgFormatter();
                case 207: return new AppCore.Formatters.Models.Msgs.FireSkillToCellReqMsgFormatter();
                case 208: return new AppCore.Formatters.Models.Msgs.NotifyFireSkillToCellMsgFormatter();
                case 209: return new AppCore.Formatters.Models.Msgs.FireSkillToCellsReqMsgFormatter();
                case 210: return new AppCore.Formatters.Models.Msgs.NotifyFireSkillToCellsMsgFormatter();
                // FireSkillRspMsg at 211 comes after all four FireSkill request variants, 203,
                // 205, 207 and 209. It does not sit next to any one of them.
                case 211: return new AppCore.Formatters.Models.Msgs.FireSkillRspMsgFormatter();
                case 212: return new AppCore.Formatters.Models.Msgs.ReportStalemateMsgFormatter();
                case 213: return new AppCore.Formatters.Models.Msgs.NotifyStalemateChongLieMsgFormatter();
                case 214: return new AppCore.Formatters.Models.Msgs.NotifyStalemateMsgFormatter();
                case 215: return new AppCore.Formatters.Models.Msgs.PVEBuyRebornReqMsgFormatter();
                case 216: return new AppCore.Formatters.Models.Msgs.PVEBuyRebornRspMsgFormatter();
                case 217: return new AppCore.Formatters.Models.Msgs.NotifyGetScoreBombMsgFormatter();
                case 218: return new AppCore.Formatters.Models.Msgs.PVEUseBombReqMsgFormatter();
                case 219: return new AppCore.Formatters.Models.Msgs.PVEUseBombRspMsgFormatter();
                // Each settle info comes just before its notify message: 220 before 221, 222
                // before 223, 224 before 225, 226 before 227, and 229 before 230.
                // NotifyPVEModeSettleMsg at 228 has no settle-info entry of its own.
                case 220: return new AppCore.Formatters.Models.Msgs.FunModeSettleInfoFormatter();
                case 221: return new AppCore.Formatters.Models.Msgs.NotifyFunModeSettleMsgFormatter();
                case 222: return new AppCore.Formatters.Models.Msgs.CompetitionModeSettleInfoFormatter();
                case 223: return new AppCore.Formatters.Models.Msgs.NotifyCompetitionModeSettleMsgFormatter();
                case 224: return new AppCore.Formatters.Models.Msgs.RoomModeSettleInfoFormatter();
                case 225: return new AppCore.Formatters.Models.Msgs.NotifyRoomModeSettleMsgFormatter();
                case 226: return new AppCore.Formatters.Models.Msgs.FastSpeedModeSettleInfoFormatter();
                case 227: return new AppCore.Formatters.Models.Msgs.NotifyFastSpeedModeSettleMsgFormatter();
                case 228: return new AppCore.Formatters.Models.Msgs.NotifyPVEModeSettleMsgFormatter();
                case 229: return new AppCore.Formatters.Models.Msgs.ContestSettleInfoFormatter();
                case 230: return new AppCore.Formatters.Models.Msgs.NotifyContestSettleMsgFormatter();
                case 231: return new AppCore.Formatters.Models.Msgs.NotifyEnableHuntMsgFormatter();
                // Last-stand messages run from 232 to 239, and several are Notify types with no
                // Req or Rsp beside them. The LastStandAttackMode type they refer to is key 55.
                case 232: return new AppCore.Formatters.Models.Msgs.NotifyLastStandSpawnerIntervalChangedMsgFormatter();
                case 233: return new AppCore.Formatters.Models.Msgs.LastStandChangeAttackModeReqMsgFormatter();
                case 234: return new AppCore.Formatters.Models.Msgs.LastStandChangeAttackModeRspMsgFormatter();
                case 235: return new AppCore.Formatters.Models.Msgs.NotifyLastStandAttackModeChangedMsgFormatter();
                case 236: return new AppCore.Formatters.Models.Msgs.NotifyLastStandAttackTargetsChangedMsgFormatter();
                case 237: return new AppCore.Formatters.Models.Msgs.NotifyLastStandLaunchAttackMsgFormatter();
                case 238: return new AppCore.Formatters.Models.Msgs.NotifyPlayerOutMsgFormatter();
                case 239: return new AppCore.Formatters.Models.Msgs.NotifyLastStandSettleMsgFormatter();
                case 240: return new AppCore.Formatters.Models.Msgs.NotifyGuideFightSettleMsgFormatter();
                case 241: return new AppCore.Formatters.Models.Msgs.SkipGuideFightReqMsgFormatter();
                case 242: return new AppCore.Formatters.Models.Msgs.SkipGuideFightRspMsgFormatter();
                // EnterGame and LeaveGame open the game-session block at 243 to 246. The profile
                // edits from 247 to 258 follow as Req and Rsp pairs.
                case 243: return new AppCore.Formatters.Models.Msgs.EnterGameReqMsgFormatter();
                case 244: return new AppCore.Formatters.Models.Msgs.EnterGameRspMsgFormatter();
                case 245: return new AppCore.Formatters.Models.Msgs.LeaveGameReqMsgFormatter();
                case 246: return new AppCore.Formatters.Models.Msgs.LeaveGameRspMsgFormatter();
                case 247: return new AppCore.Formatters.Models.Msgs.UpdateTokenReqMsgFormatter();
                case 248: return new AppCore.Formatters.Models.Msgs.UpdateTokenRspMsgFormatter();
                case 249: return new AppCore.Formatters.Models.Msgs.CreatePlayerReqMsgFormatter();
                case 250: return new AppCore.Formatters.Models.Msgs.CreatePlayerRspMsgFormatter();
                case 251: return new AppCore.Formatters.Models.Msgs.ModifyNickNameReqMsgFormatter();
                case 252: return new AppCore.Formatters.Models.Msgs.ModifyNickNameRspMsgFormatter();
                case 253: return new AppCore.Formatters.Models.Msgs.ModifySexReqMsgFormatter();
                case 254: return new AppCore.Formatters.Models.Msgs.ModifySexRspMsgFormatter();
                case 255: return new AppCore.Formatters.Models.Msgs.ModifyAgeReqMsgFormatter();
                case 256: return new AppCore.Formatters.Models.Msgs.ModifyAgeRspMsgFormatter();
                case 257: return new AppCore.Formatters.Models.Msgs.ModifySignatureReqMsgFormatter();
                case 258: return new AppCore.Formatters.Models.Msgs.ModifySignatureRspMsgFormatter();
                // The fight start messages at 259 to 265 include NotifyStartFightMsg at 263, so a
                // notify splits the StartGuideFight pair from the ReturnFight pair.
                case 259: return new AppCore.Formatters.Models.Msgs.StartFightReqMsgFormatter();
                case 260: return new AppCore.Formatters.Models.Msgs.StartFightRspMsgFormatter();
                case 261: return new AppCore.Formatters.Models.Msgs.StartGuideFightReqMsgFormatter();
                case 262: return new AppCore.Formatters.Models.Msgs.StartGuideFightRspMsgFormatter();
                case 263: return new AppCore.Formatters.Models.Msgs.NotifyStartFightMsgFormatter();
                case 264: return new AppCore.Formatters.Models.Msgs.ReturnFightReqMsgFormatter();
                case 265: return new AppCore.Formatters.Models.Msgs.ReturnFightRspMsgFormatter();
                case 266: return new AppCore.Formatters.Models.Msgs.GMNotifyMsgFormatter();
                case 267: return new AppCore.Formatters.Models.Msgs.UseBuiltinHeadIconReqMsgFormatter();
                case 268: return new AppCore.Formatters.Models.Msgs.UseBuiltinHeadIconRspMsgFormatter();
                case 269: return new AppCore.Formatters.Models.Msgs.UsePhotoHeadIconReqMsgFormatter();
                case 270: return new AppCore.Formatters.Models.Msgs.UsePhotoHeadIconRspMsgFormatter();
                // Matchmaking messages run from 271 to 281. The three match-related models they
                // may carry, FightMatchMember, Group and Team, are keys 107 to 109.
                case 271: return new AppCore.Formatters.Models.Msgs.StartFightMatchReqMsgFormatter();
                case 272: return new AppCore.Formatters.Models.Msgs.StartFightMatchRspMsgFormatter();
                case 273: return new AppCore.Formatters.Models.Msgs.StartFightQuickMatchReqMsgFormatter();
                case 274: return new AppCore.Formatters.Models.Msgs.StartFightQuickMatchRspMsgFormatter();
                case 275: return new AppCore.Formatters.Models.Msgs.StopFightMatchReqMsgFormatter();
                case 276: return new AppCore.Formatters.Models.Msgs.StopFightMatchRspMsgFormatter();
                case 277: return new AppCore.Formatters.Models.Msgs.NotifyStartFightMatchMsgFormatter();
                case 278: return new AppCore.Formatters.Models.Msgs.NotifyStopFightMatchMsgFormatter();
                case 279: return new AppCore.Formatters.Models.Msgs.NotifyFightMatchRoundChangedMsgFormatter();
                case 280: return new AppCore.Formatters.Models.Msgs.NotifyFightMatchSuccessMsgFormatter();
                case 281: return new AppCore.Formatters.Models.Msgs.NotifyFightMatchFailMsgFormatter();
                // Mission messages run from 282 to 292.
                // GetFormatter(typeof(Models.Msgs.NotifyMissionsResetMsg)) finds 292, a notify
                // with no Req or Rsp of its own.
                case 282: return new AppCore.Formatters.Models.Msgs.TakeMissionAwardReqMsgFormatter();
                case 283: return new AppCore.Formatters.Models.Msgs.TakeMissionAwardRspMsgFormatter();
                case 284: return new AppCore.Formatters.Models.Msgs.BatchTakeMissionAwardReqMsgFormatter();
                case 285: return new AppCore.Formatters.Models.Msgs.BatchTakeMissionAwardRspMsgFormatter();
                case 286: return new AppCore.Formatters.Models.Msgs.TakeDailyMissionPointAwardReqMsgFormatter();
                case 287: return new AppCore.Formatters.Models.Msgs.TakeDailyMissionPointAwardRspMsgFormatter();
                case 288: return new AppCore.Formatters.Models.Msgs.TakeWeeklyMissionPointAwardReqMsgFormatter();
                case 289: return new AppCore.Formatters.Models.Msgs.TakeWeeklyMissionPointAwardRspMsgFormatter();
                case 290: return new AppCore.Formatters.Models.Msgs.ReportAddMissionProgressReqMsgFormatter();
                case 291: return new AppCore.Formatters.Models.Msgs.ReportAddMissionProgressRspMsgFormatter();
                case 292: return new AppCore.Formatters.Models.Msgs.NotifyMissionsResetMsgFormatter();
                case 293: return new AppCore.Formatters.Models.Msgs.GetPlayerInfoReqMsgFormatter();
                case 294: return new AppCore.Formatters.Models.Msgs.GetPlayerInfoRspMsgFormatter();
                // The five SendChatTo types at 295 to 299 are separate types, each with its own
                // formatter. They are followed by ReceiveChatMessageMsg at 300 and SendChatFailMsg
                // at 301.
                case 295: return new AppCore.Formatters.Models.Msgs.SendChatToPlayerMsgFormatter();
                case 296: return new AppCore.Formatters.Models.Msgs.SendChatToRoomMsgFormatter();
                case 297: return new AppCore.Formatters.Models.Msgs.SendChatToWorldMsgFormatter();
                case 298: return new AppCore.Formatters.Models.Msgs.SendChatToFamilyMsgFormatter();
                case 299: return new AppCore.Formatters.Models.Msgs.SendChatToFightMsgFormatter();
                case 300: return new AppCore.Formatters.Models.Msgs.ReceiveChatMessageMsgFormatter();
                case 301: return new AppCore.Formatters.Models.Msgs.SendChatFailMsgFormatter();
                // Mail messages run from 302 to 309 in Req and Rsp pairs, and
                // NotifyRechargeCompletedMsg follows alone at 310.
                case 302: return new AppCore.Formatters.Models.Msgs.RemoveMailReqMsgFormatter();
                case 303: return new AppCore.Formatters.Models.Msgs.RemoveMailRspMsgFormatter();
                case 304: return new AppCore.Formatters.Models.Msgs.BatchRemoveMailsReqMsgFormatter();
                case 305: return new AppCore.Formatters.Models.Msgs.BatchRemoveMailsRspMsgFormatter();
                case 306: return new AppCore.Formatters.Models.Msgs.ReadMailReqMsgFormatter();
                case 307: return new AppCore.Formatters.Models.Msgs.ReadMailRspMsgFormatter();
                case 308: return new AppCore.Formatters.Models.Msgs.TakeMailAttachmentsReqMsgFormatter();
                case 309: return new AppCore.Formatters.Models.Msgs.TakeMailAttachmentsRspMsgFormatter();
                case 310: return new AppCore.Formatters.Models.Msgs.NotifyRechargeCompletedMsgFormatter();
                // Room messages run from 311 to 346, mostly as Req, Rsp and Notify triples, such
                // as 316, 317 and 318 for JoinRoom. The room models they carry are keys 154 to
                // 159.
                case 311: return new AppCore.Formatters.Models.Msgs.AddRoomReqMsgFormatter();
                case 312: return new AppCore.Formatters.Models.Msgs.AddRoomRspMsgFormatter();
                case 313: return new AppCore.Formatters.Models.Msgs.RebuildRoomReqMsgFormatter();
                case 314: return new AppCore.Formatters.Models.Msgs.RebuildRoomRspMsgFormatter();
                case 315: return new AppCore.Formatters.Models.Msgs.NotifyRebuildRoomMsgFormatter();
                case 316: return new AppCore.Formatters.Models.Msgs.JoinRoomReqMsgFormatter();
                case 317: return new AppCore.Formatters.Models.Msgs.JoinRoomRspMsgFormatter();
                case 318: return new AppCore.Formatters.Models.Msgs.NotifyJoinRoomMsgFormatter();
                case 319: return new AppCore.Formatters.Models.Msgs.LeaveRoomReqMsgFormatter();
                case 320: return new AppCore.Formatters.Models.Msgs.LeaveRoomRspMsgFormatter();
                case 321: return new AppCore.Formatters.Models.Msgs.NotifyLeaveRoomMsgFormatter();
                case 322: return new AppCore.Formatters.Models.Msgs.KickoutRoomMemberReqMsgFormatter();
                case 323: return new AppCore.Formatters.Models.Msgs.KickoutRoomMemberRspMsgFormatter();
                case 324: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberReadyReqMsgFormatter();
                case 325: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberReadyRspMsgFormatter();
                case 326: return new AppCore.Formatters.Models.Msgs.NotifyMakeRoomMemberReadyMsgFormatter();
                case 327: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberNotReadyReqMsgFormatter();
                case 328: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberNotReadyRspMsgFormatter();
                case 329: return new AppCore.Formatters.Models.Msgs.NotifyMakeRoomMemberNotReadyMsgFormatter();
                case 330: return new AppCore.Formatters.Models.Msgs.InviteRoomReqMsgFormatter();
                case 331: return new AppCore.Formatters.Models.Msgs.InviteRoomRspMsgFormatter();
                case 332: return new AppCore.Formatters.Models.Msgs.NotifyInvitedByRoomMsgFormatter();
                case 333: return new AppCore.Formatters.Models.Msgs.MoveToRoomMemberReqMsgFormatter();
                case 334: return new AppCore.Formatters.Models.Msgs.MoveToRoomMemberRspMsgFormatter();
                case 335: return new AppCore.Formatters.Models.Msgs.NotifyMoveToRoomMemberMsgFormatter();
                case 336: return new AppCore.Formatters.Models.Msgs.NotifyRoomMemberInfoChangedMsgFormatter();
                case 337: return new AppCore.Formatters.Models.Msgs.RestoreRoomReqMsgFormatter();
                case 338: return new AppCore.Formatters.Models.Msgs.RestoreRoomRspMsgFormatter();
                case 339: return new AppCore.Formatters.Models.Msgs.StartRoomFightReqMsgFormatter();
                case 340: return new AppCore.Formatters.Models.Msgs.StartRoomFightRspMsgFormatter();
                case 341: return new AppCore.Formatters.Models.Msgs.RejectInviteRoomReqMsgFormatter();
                case 342: return new AppCore.Formatters.Models.Msgs.RejectInviteRoomRspMsgFormatter();
                case 343: return new AppCore.Formatters.Models.Msgs.NotifyRejectedInviteByRoomMsgFormatter();
                case 344: return new AppCore.Formatters.Models.Msgs.SelectRoomLineGridFileReqMsgFormatter();
                case 345: return new AppCore.Formatters.Models.Msgs.SelectRoomLineGridFileRspMsgFormatter();
                case 346: return new AppCore.Formatters.Models.Msgs.NotifySelectRoomLineGridFileMsgFormatter();
                // Settings and shop messages run from 347 to 355. StockGoods at 162 and
                // StockGoodsType at 73 are the models and key types nearby in meaning but far
                // apart in the table.
                case 347: return new AppCore.Formatters.Models.Msgs.ModifySettingsReqMsgFormatter();
                case 348: return new AppCore.Formatters.Models.Msgs.ModifySettingsRspMsgFormatter();
                case 349: return new AppCore.Formatters.Models.Msgs.ModifyEnabledGeoLocationReqMsgFormatter();
                case 350: return new AppCore.Formatters.Models.Msgs.ModifyEnabledGeoLocationRspMsgFormatter();
                case 351: return new AppCore.Formatters.Models.Msgs.BuyGoodsReqMsgFormatter();
                case 352: return new AppCore.Formatters.Models.Msgs.BuyGoodsRspMsgFormatter();
                case 353: return new AppCore.Formatters.Models.Msgs.RefreshStockGoodsesReqMsgFormatter();
                case 354: return new AppCore.Formatters.Models.Msgs.RefreshStockGoodsesRspMsgFormatter();
                case 355: return new AppCore.Formatters.Models.Msgs.NotifyBuyMoneyGoodsMsgFormatter();
                // Friend messages run from 356 to 391. Most actions have a Req, a Rsp and a
                // Notify...ByMsg, for example 365, 366 and 367 for AcceptAddFriend.
                case 356: return new AppCore.Formatters.Models.Msgs.NotifyInitFriendsMsgFormatter();
                case 357: return new AppCore.Formatters.Models.Msgs.AddFriendReqMsgFormatter();
                case 358: return new AppCore.Formatters.Models.Msgs.AddFriendRspMsgFormatter();
                case 359: return new AppCore.Formatters.Models.Msgs.BatchAddFriendReqMsgFormatter();
                case 360: return new AppCore.Formatters.Models.Msgs.BatchAddFriendRspMsgFormatter();
                case 361: return new AppCore.Formatters.Models.Msgs.NotifyFriendAddedByMsgFormatter();
                case 362: return new AppCore.Formatters.Models.Msgs.RemoveFriendReqMsgFormatter();
                case 363: return new AppCore.Formatters.Models.Msgs.RemoveFriendRspMsgFormatter();
                case 364: return new AppCore.Formatters.Models.Msgs.NotifyFriendRemovedByMsgFormatter();
                case 365: return new AppCore.Formatters.Models.Msgs.AcceptAddFriendReqMsgFormatter();
                case 366: return new AppCore.Formatters.Models.Msgs.AcceptAddFriendRspMsgFormatter();
                case 367: return new AppCore.Formatters.Models.Msgs.NotifyAddFriendAcceptedByMsgFormatter();
                case 368: return new AppCore.Formatters.Models.Msgs.RejectAddFriendReqMsgFormatter();
                case 369: return new AppCore.Formatters.Models.Msgs.RejectAddFriendRspMsgFormatter();
                case 370: return new AppCore.Formatters.Models.Msgs.NotifyAddFriendRejectedByMsgFormatter();
                case 371: return new AppCore.Formatters.Models.Msgs.ModifyFriendRemarkReqMsgFormatter();
                case 372: return new AppCore.Formatters.Models.Msgs.ModifyFriendRemarkRspMsgFormatter();
                case 373: return new AppCore.Formatters.Models.Msgs.SearchFriendsReqMsgFormatter();
                case 374: return new AppCore.Formatters.Models.Msgs.SearchFriendsRspMsgFormatter();
                case 375: return new AppCore.Formatters.Models.Msgs.TrackFriendReqMsgFormatter();
                case 376: return new AppCore.Formatters.Models.Msgs.TrackFriendRspMsgFormatter();
                case 377: return new AppCore.Formatters.Models.Msgs.MakeFriendRelationReqMsgFormatter();
                case 378: return new AppCore.Formatters.Models.Msgs.MakeFriendRelationRspMsgFormatter();
                case 379: return new AppCore.Formatters.Models.Msgs.NotifyMakeFriendRelationByMsgFormatter();
                case 380: return new AppCore.Formatters.Models.Msgs.AcceptFriendRelationReqMsgFormatter();
                case 381: return new AppCore.Formatters.Models.Msgs.AcceptFriendRelationRspMsgFormatter();
                case 382: return new AppCore.Formatters.Models.Msgs.NotifyAcceptedFriendRelationByMsgFormatter();
                case 383: return new AppCore.Formatters.Models.Msgs.RejectFriendRelationReqMsgFormatter();
                case 384: return new AppCore.Formatters.Models.Msgs.RejectFriendRelationRspMsgFormatter();
                case 385: return new AppCore.Formatters.Models.Msgs.NotifyRejectedFriendRelationByMsgFormatter();
                case 386: return new AppCore.Formatters.Models.Msgs.RemoveFriendRelationReqMsgFormatter();
                case 387: return new AppCore.Formatters.Models.Msgs.RemoveFriendRelationRspMsgFormatter();
                case 388: return new AppCore.Formatters.Models.Msgs.NotifyRemovedFriendRelationByMsgFormatter();
                case 389: return new AppCore.Formatters.Models.Msgs.NotifyFriendInfoChangedMsgFormatter();
                case 390: return new AppCore.Formatters.Models.Msgs.NotifyFriendIntimacyChangedMsgFormatter();
                case 391: return new AppCore.Formatters.Models.Msgs.NotifyFriendOnlineHintMsgFormatter();
                // Replay, world notification, block, complain and rank-request messages fill 392
                // to 413. The rank lists the responses can hold are cases 28 to 31.
                case 392: return new AppCore.Formatters.Models.Msgs.GetFightReplayDataReqMsgFormatter();
                case 393: return new AppCore.Formatters.Models.Msgs.GetFightReplayDataRspMsgFormatter();
                case 394: return new AppCore.Formatters.Models.Msgs.ReceiveWorldNotificationMsgFormatter();
                case 395: return new AppCore.Formatters.Models.Msgs.NotifyInitBlocksMsgFormatter();
                case 396: return new AppCore.Formatters.Models.Msgs.AddBlockReqMsgFormatter();
                case 397: return new AppCore.Formatters.Models.Msgs.AddBlockRspMsgFormatter();
                case 398: return new AppCore.Formatters.Models.Msgs.RemoveBlockReqMsgFormatter();
                case 399: return new AppCore.Formatters.Models.Msgs.RemoveBlockRspMsgFormatter();
                case 400: return new AppCore.Formatters.Models.Msgs.NotifyBlockInfoChangedMsgFormatter();
                case 401: return new AppCore.Formatters.Models.Msgs.ComplainReqMsgFormatter();
                case 402: return new AppCore.Formatters.Models.Msgs.ComplainRspMsgFormatter();
                case 403: return new AppCore.Formatters.Models.Msgs.GetScoreRanksReqMsgFormatter();
                case 404: return new AppCore.Formatters.Models.Msgs.GetScoreRanksRspMsgFormatter();
                case 405: return new AppCore.Formatters.Models.Msgs.GetDivisionRanksReqMsgFormatter();
                case 406: return new AppCore.Formatters.Models.Msgs.GetDivisionRanksRspMsgFormatter();
                case 407: return new AppCore.Formatters.Models.Msgs.GetPassRanksReqMsgFormatter();
                case 408: return new AppCore.Formatters.Models.Msgs.GetPassRanksRspMsgFormatter();
                case 409: return new AppCore.Formatters.Models.Msgs.GetStarRanksReqMsgFormatter();
                case 410: return new AppCore.Formatters.Models.Msgs.GetStarRanksRspMsgFormatter();
                case 411: return new AppCore.Formatters.Models.Msgs.GetRecommendPlayerInfosReqMsgFormatter();
                case 412: return new AppCore.Formatters.Models.Msgs.GetRecommendPlayerInfosRspMsgFormatter();
                case 413: return new AppCore.Formatters.Models.Msgs.NotifyFightAwardCompletedMsgFormatter();
                // Sign-in, achievement and props messages run from 414 to 433, all in Req and Rsp
                // pairs. GetAchievementRecordsRspMsg is 421, and its record type is key 85.
                case 414: return new AppCore.Formatters.Models.Msgs.TakeSignedinAwardReqMsgFormatter();
                case 415: return new AppCore.Formatters.Models.Msgs.TakeSignedinAwardRspMsgFormatter();
                case 416: return new AppCore.Formatters.Models.Msgs.TakeAccSignedinAwardReqMsgFormatter();
                case 417: return new AppCore.Formatters.Models.Msgs.TakeAccSignedinAwardRspMsgFormatter();
                case 418: return new AppCore.Formatters.Models.Msgs.TakeAchievementAwardReqMsgFormatter();
                case 419: return new AppCore.Formatters.Models.Msgs.TakeAchievementAwardRspMsgFormatter();
                case 420: return new AppCore.Formatters.Models.Msgs.GetAchievementRecordsReqMsgFormatter();
                case 421: return new AppCore.Formatters.Models.Msgs.GetAchievementRecordsRspMsgFormatter();
                case 422: return new AppCore.Formatters.Models.Msgs.UsePropsReqMsgFormatter();
                case 423: return new AppCore.Formatters.Models.Msgs.UsePropsRspMsgFormatter();
                case 424: return new AppCore.Formatters.Models.Msgs.UpLevelPropsCardReqMsgFormatter();
                case 425: return new AppCore.Formatters.Models.Msgs.UpLevelPropsCardRspMsgFormatter();
                case 426: return new AppCore.Formatters.Models.Msgs.DrawPropsCardReqMsgFormatter();
                case 427: return new AppCore.Formatters.Models.Msgs.DrawPropsCardRspMsgFormatter();
                case 428: return new AppCore.Formatters.Models.Msgs.WearPropsCardReqMsgFormatter();
                case 429: return new AppCore.Formatters.Models.Msgs.WearPropsCardRspMsgFormatter();
                case 430: return new AppCore.Formatters.Models.Msgs.UnwearPropsCardReqMsgFormatter();
                case 431: return new AppCore.Formatters.Models.Msgs.UnwearPropsCardRspMsgFormatter();
                case 432: return new AppCore.Formatters.Models.Msgs.SetCurrentPropsCardSuitIndexReqMsgFormatter();
                case 433: return new AppCore.Formatters.Models.Msgs.SetCurrentPropsCardSuitIndexRspMsgFormatter();
                // Message board messages run from 434 to 451 in Req and Rsp pairs. Their item and
                // limit models are 127 and 128.
                case 434: return new AppCore.Formatters.Models.Msgs.MessageBoardSendReqMsgFormatter();
                case 435: return new AppCore.Formatters.Models.Msgs.MessageBoardSendRspMsgFormatter();
                case 436: return new AppCore.Formatters.Models.Msgs.MessageBoardGetLatestReceivedItemsReqMsgFormatter();
                case 437: return new AppCore.Formatters.Models.Msgs.MessageBoardGetLatestReceivedItemsRspMsgFormatter();
                case 438: return new AppCore.Formatters.Models.Msgs.MessageBoardGetMoreReceivedItemsReqMsgFormatter();
                case 439: return new AppCore.Formatters.Models.Msgs.MessageBoardGetMoreReceivedItemsRspMsgFormatter();
                case 440: return new AppCore.Formatters.Models.Msgs.MessageBoardReadLatestReceivedItemsReqMsgFormatter();
                case 441: return new AppCore.Formatters.Models.Msgs.MessageBoardReadLatestReceivedItemsRspMsgFormatter();
                case 442: return new AppCore.Formatters.Models.Msgs.MessageBoardRemoveReceivedItemReqMsgFormatter();
                case 443: return new AppCore.Formatters.Models.Msgs.MessageBoardRemoveReceivedItemRspMsgFormatter();
                case 444: return new AppCore.Formatters.Models.Msgs.MessageBoardClearReceivedItemsReqMsgFormatter();
                case 445: return new AppCore.Formatters.Models.Msgs.MessageBoardClearReceivedItemsRspMsgFormatter();
                case 446: return new AppCore.Formatters.Models.Msgs.MessageBoardGetMoreOtherReceivedItemsReqMsgFormatter();
                case 447: return new AppCore.Formatters.Models.Msgs.MessageBoardGetMoreOtherReceivedItemsRspMsgFormatter();
                case 448: return new AppCore.Formatters.Models.Msgs.MessageBoardLikeReqMsgFormatter();
                case 449: return new AppCore.Formatters.Models.Msgs.MessageBoardLikeRspMsgFormatter();
                case 450: return new AppCore.Formatters.Models.Msgs.MessageBoardMakeTopReqMsgFormatter();
                case 451: return new AppCore.Formatters.Models.Msgs.MessageBoardMakeTopRspMsgFormatter();
                // Line-grid race, box and photo messages fill 452 to 467. The matching models are
                // LineGridRace 123, Box 88 and Photo 132.
                case 452: return new AppCore.Formatters.Models.Msgs.GetLineGridRaceReqMsgFormatter();
                case 453: return new AppCore.Formatters.Models.Msgs.GetLineGridRaceRspMsgFormatter();
                case 454: return new AppCore.Formatters.Models.Msgs.GetLineGridRaceRanksReqMsgFormatter();
                case 455: return new AppCore.Formatters.Models.Msgs.GetLineGridRaceRanksRspMsgFormatter();
                case 456: return new AppCore.Formatters.Models.Msgs.UnlockBoxReqMsgFormatter();
                case 457: return new AppCore.Formatters.Models.Msgs.UnlockBoxRspMsgFormatter();
                case 458: return new AppCore.Formatters.Models.Msgs.OpenBoxReqMsgFormatter();
                case 459: return new AppCore.Formatters.Models.Msgs.OpenBoxRspMsgFormatter();
                case 460: return new AppCore.Formatters.Models.Msgs.GetPhotosReqMsgFormatter();
                case 461: return new AppCore.Formatters.Models.Msgs.GetPhotosRspMsgFormatter();
                case 462: return new AppCore.Formatters.Models.Msgs.AddPhotoReqMsgFormatter();
                case 463: return new AppCore.Formatters.Models.Msgs.AddPhotoRspMsgFormatter();
                case 464: return new AppCore.Formatters.Models.Msgs.RemovePhotoReqMsgFormatter();
                case 465: return new AppCore.Formatters.Models.Msgs.RemovePhotoRspMsgFormatter();
                case 466: return new AppCore.Formatters.Models.Msgs.LikePhotoReqMsgFormatter();
                case 467: return new AppCore.Formatters.Models.Msgs.LikePhotoRspMsgFormatter();
                // Contest messages run from 468 to 484. The Notify types at 476 to 482 have no Req
                // or Rsp partners, and the contest models are keys 96 and 97.
                case 468: return new AppCore.Formatters.Models.Msgs.ResotreContestReqMsgFormatter();
                case 469: return new AppCore.Formatters.Models.Msgs.ResotreContestRspMsgFormatter();
                case 470: return new AppCore.Formatters.Models.Msgs.GetRegisteringContestsReqMsgFormatter();
                case 471: return new AppCore.Formatters.Models.Msgs.GetRegisteringContestsRspMsgFormatter();
                case 472: return new AppCore.Formatters.Models.Msgs.RegisterContestReqMsgFormatter();
                case 473: return new AppCore.Formatters.Models.Msgs.RegisterContestRspMsgFormatter();
                case 474: return new AppCore.Formatters.Models.Msgs.UnregisterContestReqMsgFormatter();
                case 475: return new AppCore.Formatters.Models.Msgs.UnregisterContestRspMsgFormatter();
                case 476: return new AppCore.Formatters.Models.Msgs.NotifyContestReadyMsgFormatter();
                case 477: return new AppCore.Formatters.Models.Msgs.NotifyContestStartedMsgFormatter();
                case 478: return new AppCore.Formatters.Models.Msgs.NotifyContestRoundStartedMsgFormatter();
                case 479: return new AppCore.Formatters.Models.Msgs.NotifyContestRoundFinishedMsgFormatter();
                case 480: return new AppCore.Formatters.Models.Msgs.NotifyContestSettlementMsgFormatter();
                case 481: return new AppCore.Formatters.Models.Msgs.NotifyContestPassiveWarningMsgFormatter();
                case 482: return new AppCore.Formatters.Models.Msgs.NotifyContestAbnormalWarningMsgFormatter();
                case 483: return new AppCore.Formatters.Models.Msgs.GetContestPresentReqMsgFormatter();
                case 484: return new AppCore.Formatters.Models.Msgs.GetContestPresentRspMsgFormatter();
                // The VIP award pairs at 485 to 488 come just before the family block.
                case 485: return new AppCore.Formatters.Models.Msgs.TakeVipDailyAwardReqMsgFormatter();
                case 486: return new AppCore.Formatters.Models.Msgs.TakeVipDailyAwardRspMsgFormatter();
                case 487: return new AppCore.Formatters.Models.Msgs.TakeVipWeeklyAwardReqMsgFormatter();
                case 488: return new AppCore.Formatters.Models.Msgs.TakeVipWeeklyAwardRspMsgFormatter();
                // Family messages run from 489 to 521. The family models Family, FamilyJoinInvite,
                // FamilyJoinRequest, FamilyLog, FamilyMember and FamilySearchResult are keys 101
                // to 106.
                case 489: return new AppCore.Formatters.Models.Msgs.CreateFamilyReqMsgFormatter();
                case 490: return new AppCore.Formatters.Models.Msgs.CreateFamilyRspMsgFormatter();
                case 491: return new AppCore.Formatters.Models.Msgs.JoinFamilyReqMsgFormatter();
                case 492: return new AppCore.Formatters.Models.Msgs.JoinFamilyRspMsgFormatter();
                case 493: return new AppCore.Formatters.Models.Msgs.BatchJoinFamiliesReqMsgFormatter();
                case 494: return new AppCore.Formatters.Models.Msgs.BatchJoinFamiliesRspMsgFormatter();
                case 495: return new AppCore.Formatters.Models.Msgs.LeaveFamilyReqMsgFormatter();
                case 496: return new AppCore.Formatters.Models.Msgs.LeaveFamilyRspMsgFormatter();
                case 497: return new AppCore.Formatters.Models.Msgs.AcceptJoinFamilyRequestReqMsgFormatter();
                case 498: return new AppCore.Formatters.Models.Msgs.AcceptJoinFamilyRequestRspMsgFormatter();
                case 499: return new AppCore.Formatters.Models.Msgs.RejectJoinFamilyRequestReqMsgFormatter();
                case 500: return new AppCore.Formatters.Models.Msgs.RejectJoinFamilyRequestRspMsgFormatter();
                case 501: return new AppCore.Formatters.Models.Msgs.KickoutFamilyReqMsgFormatter();
                case 502: return new AppCore.Formatters.Models.Msgs.KickoutFamilyRspMsgFormatter();
                case 503: return new AppCore.Formatters.Models.Msgs.ModifyFamilyIdentityReqMsgFormatter();
                case 504: return new AppCore.Formatters.Models.Msgs.ModifyFamilyIdentityRspMsgFormatter();
                case 505: return new AppCore.Formatters.Models.Msgs.SearchFamiliesReqMsgFormatter();
                case 506: return new AppCore.Formatters.Models.Msgs.SearchFamiliesRspMsgFormatter();
                case 507: return new AppCore.Formatters.Models.Msgs.NotifyJoinFamilyMsgFormatter();
                case 508: return new AppCore.Formatters.Models.Msgs.NotifyKickedoutFamilyMsgFormatter();
                case 509: return new AppCore.Formatters.Models.Msgs.ModifyFamilyNameReqMsgFormatter();
                case 510: return new AppCore.Formatters.Models.Msgs.ModifyFamilyNameRspMsgFormatter();
                case 511: return new AppCore.Formatters.Models.Msgs.InviteJoinMyFamilyReqMsgFormatter();
                case 512: return new AppCore.Formatters.Models.Msgs.InviteJoinMyFamilyRspMsgFormatter();
                case 513: return new AppCore.Formatters.Models.Msgs.AcceptJoinFamilyInviteReqMsgFormatter();
                case 514: return new AppCore.Formatters.Models.Msgs.AcceptJoinFamilyInviteRspMsgFormatter();
                case 515: return new AppCore.Formatters.Models.Msgs.RejectJoinFamilyInviteReqMsgFormatter();
                case 516: return new AppCore.Formatters.Models.Msgs.RejectJoinFamilyInviteRspMsgFormatter();
                // The SystemMessage types at 517 to 521 stand alone, with no Req or Rsp pairs, and
                // close the family block.
                case 517: return new AppCore.Formatters.Models.Msgs.SystemMessageJoinFamilyMsgFormatter();
                case 518: return new AppCore.Formatters.Models.Msgs.SystemMessageModifyFamilyIdentityMsgFormatter();
                case 519: return new AppCore.Formatters.Models.Msgs.SystemMessageLeaveFamilyMsgFormatter();
                case 520: return new AppCore.Formatters.Models.Msgs.SystemMessageOpenFamilyVipMsgFormatter();
                case 521: return new AppCore.Formatters.Models.Msgs.SystemMessageFamilyVipExpiredMsgFormatter();
                // Appearance, reward, friend-power, guide and payment messages run from 522 to
                // 548, all Req and Rsp pairs except ReportOperationMsg at 542.
                case 522: return new AppCore.Formatters.Models.Msgs.UseHeadFrameReqMsgFormatter();
                case 523: return new AppCore.Formatters.Models.Msgs.UseHeadFrameRspMsgFormatter();
                case 524: return new AppCore.Formatters.Models.Msgs.UseDisguiseReqMsgFormatter();
                case 525: return new AppCore.Formatters.Models.Msgs.UseDisguiseRspMsgFormatter();
                case 526: return new AppCore.Formatters.Models.Msgs.ModifyRoleFashionReqMsgFormatter();
                case 527: return new AppCore.Formatters.Models.Msgs.ModifyRoleFashionRspMsgFormatter();
                case 528: return new AppCore.Formatters.Models.Msgs.TakeChapterCoverAwardReqMsgFormatter();
                case 529: return new AppCore.Formatters.Models.Msgs.TakeChapterCoverAwardRspMsgFormatter();
                case 530: return new AppCore.Formatters.Models.Msgs.GivePowerToFriendReqMsgFormatter();
                case 531: return new AppCore.Formatters.Models.Msgs.GivePowerToFriendRspMsgFormatter();
                case 532: return new AppCore.Formatters.Models.Msgs.AcceptPowerFromFriendReqMsgFormatter();
                case 533: return new AppCore.Formatters.Models.Msgs.AcceptPowerFromFriendRspMsgFormatter();
                case 534: return new AppCore.Formatters.Models.Msgs.LikeReqMsgFormatter();
                case 535: return new AppCore.Formatters.Models.Msgs.LikeRspMsgFormatter();
                case 536: return new AppCore.Formatters.Models.Msgs.FinishGuideReqMsgFormatter();
                case 537: return new AppCore.Formatters.Models.Msgs.FinishGuideRspMsgFormatter();
                case 538: return new AppCore.Formatters.Models.Msgs.AddPayOrderReqMsgFormatter();
                case 539: return new AppCore.Formatters.Models.Msgs.AddPayOrderRspMsgFormatter();
                case 540: return new AppCore.Formatters.Models.Msgs.TakeDefaultRoleReqMsgFormatter();
                case 541: return new AppCore.Formatters.Models.Msgs.TakeDefaultRoleRspMsgFormatter();
                case 542: return new AppCore.Formatters.Models.Msgs.ReportOperationMsgFormatter();
                case 543: return new AppCore.Formatters.Models.Msgs.RemoveHintReqMsgFormatter();
                case 544: return new AppCore.Formatters.Models.Msgs.RemoveHintRspMsgFormatter();
                case 545: return new AppCore.Formatters.Models.Msgs.SendSmsAuthCodeReqMsgFormatter();
                case 546: return new AppCore.Formatters.Models.Msgs.SendSmsAuthCodeRspMsgFormatter();
                case 547: return new AppCore.Formatters.Models.Msgs.ConfirmPayOrderReqMsgFormatter();
                case 548: return new AppCore.Formatters.Models.Msgs.ConfirmPayOrderRspMsgFormatter();
                // Client sync messages run from 549 to 557. Dictionary add and remove messages
                // exist for int, long and string keys, and list add and remove are 556 and 557.
                case 549: return new AppCore.Formatters.Models.Msgs.ClientSyncUpdateMsgFormatter();
                case 550: return new AppCore.Formatters.Models.Msgs.ClientSyncIntKeyDictionaryAddMsgFormatter();
                case 551: return new AppCore.Formatters.Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsgFormatter();
                case 552: return new AppCore.Formatters.Models.Msgs.ClientSyncLongKeyDictionaryAddMsgFormatter();
                case 553: return new AppCore.Formatters.Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsgFormatter();
                case 554: return new AppCore.Formatters.Models.Msgs.ClientSyncStrKeyDictionaryAddMsgFormatter();
                case 555: return new AppCore.Formatters.Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsgFormatter();
                case 556: return new AppCore.Formatters.Models.Msgs.ClientSyncListAddMsgFormatter();
                case 557: return new AppCore.Formatters.Models.Msgs.ClientSyncListRemoveMsgFormatter();
                // The last entry, 558, is the only type from the Network namespace, and its
                // formatter is under AppCore.Formatters.Network. A new type would take key 559
                // with a matching case 559, and the table's capacity would move to 560.
                case 558: return new AppCore.Formatters.Network.WsNetPackageFormatter();
                // Reached only if the table holds a number that has no case above. With keys 0 to
                // 558 all covered, a successful lookup does not land here, and an unknown Type has
                // already returned null before the switch.
                default: return null;
            }
        }
    }
}
