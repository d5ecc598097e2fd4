/*
 * Gives the network message ids kept in four holders: the MessageNumber enum and the ProtocolCode,
 * NetMessages and MessageIDs constant classes. These sit beside the numeric ids written directly
 * on message structs. A request and its reply usually take consecutive numbers, request first, and
 * a pair may be split across holders or between a holder and a struct. Gaps in one holder are
 * often filled by another, so a new id has to be checked against all of them and against the
 * struct attributes.
 */
namespace Models.Msgs
{
    /// <summary>
    /// Ids of the messages declared with [NetMessage((ushort)MessageNumber.X)]. C2G_ members go
    /// from client to game server, G2C_ members come back as replies or notifications. Like the
    /// ids in the other holders and the numeric ids on the message structs, every value must be
    /// unique in the Models assembly, because NetMessageManager maps ids to types both ways.
    /// </summary>
    public enum MessageNumber : ushort
    {
        /// <summary>
        /// Ping is the only pair below 1000; the rest of the enum runs from 1000 upward.
        /// </summary>
        C2G_Ping = 998,
        G2C_Ping = 999,
        C2G_Regist = 1000,
        G2C_Regist = 1001,
        C2G_RebindMobile = 1006,
        G2C_RebindMobile = 1007,
        C2G_QuitFight = 1010,
        G2C_QuitFight = 1011,
        G2C_NotifyQuitFight = 1012,
        G2C_NotifyLeaveFight = 1014,
        G2C_PVPRestoreSyncData = 1017,
        /// <summary>
        /// The start-fight request and reply are ProtocolCode.StartFightReq and StartFightRsp at
        /// 1045 and 1046, and this notification follows them at 1047.
        /// </summary>
        G2C_NotifyStartFight = 1047,
        C2G_ReturnFight = 1048,
        G2C_ReturnFight = 1049,
        C2G_StartFightMatch = 1051,
        G2C_StartFightMatch = 1052,
        /// <summary>
        /// The quick-match reply is ProtocolCode.CrossServer_StartFightQuickMatchRsp at 1054, not
        /// an enum member. The stop request at 1055 pairs the same way with
        /// CrossServer_StopFightMatchRsp at 1056.
        /// </summary>
        C2G_StartFightQuickMatch = 1053,
        C2G_StopFightMatch = 1055,
        C2G_SendChatToPlayer = 1067,
        C2G_SendChatToRoom = 1068,
        C2G_SendChatToWorld = 1069,
        G2C_ReceiveChatMessage = 1070,
        /// <summary>
        /// G2C_SendChatFail has no single request, and none of the chat sends at 1067 to 1069, 1238
        /// or 1239 has a G2C partner of its own in this enum.
        /// </summary>
        G2C_SendChatFail = 1071,
        C2G_RemoveMail = 1072,
        G2C_RemoveMail = 1073,
        C2G_ReadMail = 1074,
        G2C_ReadMail = 1075,
        C2G_RebuildRoom = 1080,
        G2C_RebuildRoom = 1081,
        G2C_NotifyRebuildRoom = 1082,
        /// <summary>
        /// 1086 belongs to LeaveRoomReqMsg, whose id is written on the struct; this notification at
        /// 1088 sits two past it.
        /// </summary>
        G2C_NotifyLeaveRoom = 1088,
        /// <summary>
        /// The ready requests are numbered on their structs: MakeRoomMemberReadyReqMsg takes 1091
        /// and MakeRoomMemberNotReadyReqMsg takes 1094, ahead of the notifications at 1093 and
        /// 1096.
        /// </summary>
        G2C_NotifyMakeRoomMemberReady = 1093,
        G2C_NotifyMakeRoomMemberNotReady = 1096,
        G2C_NotifyMoveToRoomMember = 1102,
        G2C_NotifyRoomMemberInfoChanged = 1103,
        C2G_RestoreRoom = 1104,
        G2C_RestoreRoom = 1105,
        C2G_RemoveFriendReq = 1120,
        G2C_RemoveFriendRsp = 1121,
        C2G_RejectAddFriendReq = 1126,
        G2C_RejectAddFriendRsp = 1127,
        C2G_SearchFriends = 1131,
        G2C_SearchFriends = 1132,
        G2C_NotifyMakeFriendRelationBy = 1137,
        C2G_RejectFriendRelationReq = 1141,
        G2C_RejectFriendRelationRsp = 1142,
        G2C_NotifyRejectedFriendRelationBy = 1143,
        C2G_RemoveFriendRelationReq = 1144,
        G2C_RemoveFriendRelationRsp = 1145,
        G2C_NotifyRemovedFriendRelationBy = 1146,
        C2G_ReportStalemate = 1153,
        G2C_NotifyStalemateChongLie = 1154,
        G2C_NotifyStalemate = 1155,
        C2G_RejectInviteRoom = 1169,
        G2C_RejectInviteRoom = 1170,
        G2C_NotifyRejectedInviteByRoom = 1171,
        C2G_RemoveBlock = 1175,
        G2C_RemoveBlock = 1176,
        /// <summary>
        /// 1181 is taken by GetRecommendPlayerInfosReqMsg, right after C2G_ReportOperation, which
        /// has no reply in this enum.
        /// </summary>
        C2G_ReportOperation = 1180,
        C2G_SetIsThirdGuest = 1185,
        G2C_SetIsThirdGuest = 1186,
        G2C_NotifyStateChanged = 1200,
        G2C_NotifyStateDurationChanged = 1201,
        G2C_PVERestoreSyncData = 1203,
        C2G_PVEBuyReborn = 1204,
        G2C_PVEBuyReborn = 1205,
        C2G_SetCurrentPropsCardSuitIndex = 1216,
        G2C_SetCurrentPropsCardSuitIndex = 1217,
        G2C_NotifyLineCellsDestroyed = 1224,
        C2G_RefreshStockGoodses = 1232,
        G2C_RefreshStockGoodses = 1233,
        /// <summary>
        /// 1240, just after C2G_SendChatToFight, is used by MessageBoardClearReceivedItemsReqMsg.
        /// </summary>
        C2G_SendChatToFamily = 1238,
        C2G_SendChatToFight = 1239,
        C2G_SelectRoomLineGridFile = 1244,
        G2C_SelectRoomLineGridFile = 1245,
        G2C_NotifySelectRoomLineGridFile = 1246,
        C2G_OpenBox = 1257,
        G2C_OpenBox = 1258,
        C2G_RemovePhoto = 1264,
        G2C_RemovePhoto = 1265,
        C2G_ResotreContest = 1268,
        G2C_ResotreContest = 1269,
        C2G_RegisterContest = 1276,
        G2C_RegisterContest = 1277,
        G2C_NotifyOverlayGridCellTerrain = 1284,
        /// <summary>
        /// Ids numbered on structs fall between these members too, such as GetContestPresentReqMsg
        /// at 1293 and LeaveFamilyReqMsg at 1305.
        /// </summary>
        C2G_RejectJoinFamilyRequest = 1309,
        G2C_RejectJoinFamilyRequest = 1310,
        C2G_SearchFamilies = 1315,
        G2C_SearchFamilies = 1316,
        C2G_RejectJoinFamilyInvite = 1325,
        G2C_RejectJoinFamilyInvite = 1326,
        G2C_NotifyLastStandSpawnerIntervalChanged = 1338,
        G2C_NotifyRechargeCompleted = 1339,
        /// <summary>
        /// 1363 is FinishGuideReqMsg's id, and ProtocolCode holds 1355 to 1362, so the enum resumes
        /// at 1365.
        /// </summary>
        G2C_NotifyLastStandAttackModeChanged = 1365,
        G2C_NotifyLastStandAttackTargetsChanged = 1366,
        G2C_NotifyLastStandLaunchAttack = 1367,
        G2C_NotifyPlayerOut = 1368,
        G2C_NotifyLastStandSettle = 1369,
        C2G_ReportAddMissionProgress = 1370,
        G2C_ReportAddMissionProgress = 1371,
        C2G_SkipGuideFight = 1375,
        G2C_SkipGuideFight = 1376,
        C2G_RemoveHint = 1383,
        G2C_RemoveHint = 1384,
        C2G_SendSmsAuthCode = 1385,
        G2C_SendSmsAuthCode = 1386,
        C2G_UseBomb = 1388,
        /// <summary>
        /// A new member needs a number that no holder and no struct uses. As the enum's type is
        /// ushort, values must lie between 0 and 65535 or the code does not compile.
        /// </summary>
        G2C_UseBomb = 1389,
    }

    /// <summary>
    /// Ids of the messages declared with [NetMessage(ProtocolCode.X)]; the CrossServer_ members
    /// are the replies of the cross-server fight match.
    /// </summary>
    public static class ProtocolCode
    {
        /// <summary>
        /// These are const ushort fields, and constants are allowed as attribute arguments, so they
        /// go into the NetMessage attribute with no cast.
        /// </summary>
        public const ushort UpdateTokenReq = 1033;
        public const ushort UpdateTokenRsp = 1034;
        public const ushort StartFightReq = 1045;
        public const ushort StartFightRsp = 1046;
        /// <summary>
        /// Only the reply side of the cross-server match is here; the requests are
        /// C2G_StartFightQuickMatch at 1053 and C2G_StopFightMatch at 1055 in MessageNumber.
        /// </summary>
        public const ushort CrossServer_StartFightQuickMatchRsp = 1054;
        public const ushort CrossServer_StopFightMatchRsp = 1056;
        public const ushort UseBuiltinHeadIconReq = 1059;
        public const ushort UseBuiltinHeadIconRsp = 1060;
        public const ushort TakeMailAttachmentsReq = 1076;
        public const ushort TakeMailAttachmentsRsp = 1077;
        public const ushort StartRoomFightReq = 1106;
        public const ushort StartRoomFightRsp = 1107;
        public const ushort TrackFriendReq = 1133;
        public const ushort TrackFriendRsp = 1134;
        public const ushort UsePhotoHeadIconReq = 1189;
        public const ushort UsePhotoHeadIconRsp = 1190;
        public const ushort TakeSignedinAwardReq = 1192;
        public const ushort TakeSignedinAwardRsp = 1193;
        public const ushort TakeAccSignedinAwardReq = 1194;
        public const ushort TakeAccSignedinAwardRsp = 1195;
        public const ushort TakeAchievementAwardReq = 1196;
        public const ushort TakeAchievementAwardRsp = 1197;
        public const ushort UsePropsReq = 1198;
        public const ushort UsePropsRsp = 1199;
        public const ushort UpLevelPropsCardReq = 1208;
        public const ushort UpLevelPropsCardRsp = 1209;
        public const ushort WearPropsCardReq = 1212;
        public const ushort WearPropsCardRsp = 1213;
        public const ushort UnwearPropsCardReq = 1214;
        public const ushort UnwearPropsCardRsp = 1215;
        public const ushort UnlockBoxReq = 1255;
        public const ushort UnlockBoxRsp = 1256;
        public const ushort UnregisterContestReq = 1278;
        public const ushort UnregisterContestRsp = 1279;
        public const ushort TakeDefaultRoleReq = 1282;
        public const ushort TakeDefaultRoleRsp = 1283;
        public const ushort TakeVipDailyAwardReq = 1295;
        public const ushort TakeVipDailyAwardRsp = 1296;
        public const ushort TakeVipWeeklyAwardReq = 1297;
        public const ushort TakeVipWeeklyAwardRsp = 1298;
        /// <summary>
        /// The SystemMessage ids from 1328 to 1332 are single ids with no Req or Rsp partner among
        /// these holders.
        /// </summary>
        public const ushort SystemMessageJoinFamily = 1328;
        public const ushort SystemMessageModifyFamilyIdentity = 1329;
        public const ushort SystemMessageLeaveFamily = 1330;
        public const ushort SystemMessageOpenFamilyVip = 1331;
        public const ushort SystemMessageFamilyVipExpired = 1332;
        public const ushort UseHeadFrameReq = 1333;
        public const ushort UseHeadFrameRsp = 1334;
        public const ushort UseDisguiseReq = 1335;
        public const ushort UseDisguiseRsp = 1336;
        public const ushort TakeMissionAwardReq = 1355;
        public const ushort TakeMissionAwardRsp = 1356;
        public const ushort TakeDailyMissionPointAwardReq = 1359;
        public const ushort TakeDailyMissionPointAwardRsp = 1360;
        public const ushort TakeWeeklyMissionPointAwardReq = 1361;
        public const ushort TakeWeeklyMissionPointAwardRsp = 1362;
        public const ushort StartGuideFightReq = 1377;
        public const ushort StartGuideFightRsp = 1378;
        public const ushort TakeChapterCoverAwardReq = 1379;
        public const ushort TakeChapterCoverAwardRsp = 1380;
    }

    /// <summary>
    /// Ids of the role, head icon, platform command and SMS relay messages declared with
    /// [NetMessage(NetMessages.X)]. None of them is registered with the generated resolver.
    /// </summary>
    public static class NetMessages
    {
        /// <summary>
        /// This block starts at 1901, well past the highest id in MessageNumber and ProtocolCode.
        /// Each request takes an odd number and its reply the even number after it.
        /// </summary>
        public const ushort CreateRoleReq = 1901;
        public const ushort CreateRoleRsp = 1902;
        public const ushort ModifyHeadIconReq = 1903;
        public const ushort ModifyHeadIconRsp = 1904;
        public const ushort PlatformExecuteCommandReq = 1905;
        public const ushort PlatformExecuteCommandRsp = 1906;
        public const ushort RelaySendSmsAuthCodeReq = 1907;
        public const ushort RelaySendSmsAuthCodeRsp = 1908;
    }

    /// <summary>
    /// Ids of the JoinGame request (LWR_) and reply (WLR_) in MessageDefinition.cs.
    /// </summary>
    public static class MessageIDs
    {
        /// <summary>
        /// The join-game pair continues the same block at 1911 and 1912, and none of these holders
        /// uses 1909 or 1910.
        /// </summary>
        public const ushort LWR_JOIN_GAME = 1911;
        public const ushort WLR_JOIN_GAME = 1912;
    }
}
