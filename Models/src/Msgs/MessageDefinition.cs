using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    #region Login
    /// <summary>
    /// 登录请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1002)]
    public struct LoginReqMsg
    {
        /// <summary>
        /// 平台标识
        /// </summary>
        [Key(0)]
        public int PlatformId;
        /// <summary>
        /// 账户类型
        /// </summary>
        [Key(1)]
        public AccountType AccountType;
        /// <summary>
        /// 账户
        /// </summary>
        [Key(2)]
        public string Account;
        /// <summary>
        /// 密码
        /// </summary>
        [Key(3)]
        public string Password;
        /// <summary>
        /// 是否第三方游客
        /// </summary>
        [Key(4)]
        public bool IsThirdGuest;
        /// <summary>
        /// 原始校验数据
        /// </summary>
        [Key(5)]
        public string RawRequst;
        /// <summary>
        /// 设备标识
        /// </summary>
        [Key(6)]
        public string Device;
        /// <summary>
        /// 是否启用防沉迷
        /// </summary>
        [Key(7)]
        public bool EnabledAntiAddiction;
        /// <summary>
        /// 分享者编号
        /// </summary>
        [Key((8))]
        public int SharerId;
        /// <summary>
        /// 系统
        /// </summary>
        [Key((9))]
        public BaseTypes.ClientOperatingSystem OperatingSystem;
    }
    /// <summary>
    /// 登录响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1003)]
    public struct LoginRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 时间
        /// </summary>
        [Key(1)]
        public long ServerTimestamp;
        /// <summary>
        /// 时区偏移
        /// </summary>
        [Key(2)]
        public System.TimeSpan ServerBaseUtcOffset;
        /// <summary>
        /// 是否游客
        /// </summary>
        [Key(3)]
        public bool IsGuest;
        /// <summary>
        /// 身份认证
        /// </summary>
        [Key(4)]
        public string Token;
        /// <summary>
        /// 原始返回
        /// </summary>
        [Key(5)]
        public string RawResult;
        /// <summary>
        /// 是否实名
        /// </summary>
        [Key(6)]
        public bool IsRealName;
        /// <summary>
        /// 年龄
        /// </summary>
        [Key(7)]
        public int Age;
        /// <summary>
        /// 防沉迷剩余时间
        /// </summary>
        [Key(8)]
        public long AntiAddictionRemainingTime;
    }
    #endregion

    #region Player
    /// <summary>
    /// 修改昵称请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1037)]
    public struct ModifyNickNameReqMsg
    {
        /// <summary>
        /// 昵称
        /// </summary>
        [Key(0)]
        public string NickName;
    }
    /// <summary>
	/// 修改昵称响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1038)]
    public struct ModifyNickNameRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
	/// 修改性别请求
	/// </summary>
    [MessagePackObject]
    [NetMessage(1039)]
    public struct ModifySexReqMsg
    {
        /// <summary>
        /// 性别
        /// </summary>
        [Key(0)]
        public Sex Sex;
    }
    /// <summary>
    /// 修改性别响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1040)]
    public struct ModifySexRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
	/// 修改年龄请求
	/// </summary>
    [MessagePackObject]
    [NetMessage(1041)]
    public struct ModifyAgeReqMsg
    {
        /// <summary>
        /// 年龄
        /// </summary>
        [Key(0)]
        public int Age;
    }
    /// <summary>
    /// 修改年龄响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1042)]
    public struct ModifyAgeRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
	/// 修改签名请求
	/// </summary>
    [MessagePackObject]
    [NetMessage(1043)]
    public struct ModifySignatureReqMsg
    {
        /// <summary>
        /// 签名
        /// </summary>
        [Key(0)]
        public string Signature;
    }
    /// <summary>
    /// 修改签名响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1044)]
    public struct ModifySignatureRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 修改是否启用地理位置请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1187)]
    public struct ModifyEnabledGeoLocationReqMsg
    {
        /// <summary>
        /// 是否启用地理位置
        /// </summary>
        [Key(0)]
        public bool EnabledGeoLocation;
    }
    /// <summary>
    /// 修改是否启用地理位置响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1188)]
    public struct ModifyEnabledGeoLocationRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    #endregion

    #region SignIn
    /// <summary>
    /// 修改密码请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1008)]
    public struct ModifyPasswordReqMsg
    {
        /// <summary>
        /// 平台标识
        /// </summary>
        [Key(0)]
        public int PlatformId;
        /// <summary>
        /// 账户
        /// </summary>
        [Key(1)]
        public string Account;
        /// <summary>
        /// 密码
        /// </summary>
        [Key(2)]
        public string OldPassword;
        /// <summary>
        /// 密码
        /// </summary>
        [Key(3)]
        public string NewPassword;
        /// <summary>
        /// 授权码
        /// </summary>
        [Key(4)]
        public string AuthCode;
    }
    /// <summary>
    /// 修改密码响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1009)]
    public struct ModifyPasswordRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 密码
        /// </summary>
        [Key(1)]
        public string Password;
    }
    #endregion

    #region MakeFriend
    /// <summary>
    /// 处理好友关系请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1135)]
    public struct MakeFriendRelationReqMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
        /// <summary>
        /// 请求的好友关系
        /// </summary>
        [Key(1)]
        public FriendRelation Relation;
    }
    /// <summary>
    /// 处理好友关系响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1136)]
    public struct MakeFriendRelationRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(1)]
        public int FriendId;
        /// <summary>
        /// 请求的好友关系
        /// </summary>
        [Key(2)]
        public FriendRelation Relation;
        /// <summary>
        /// 当前好友关系状态
        /// </summary>
        [Key(3)]
        public FriendRelationState RelationState;
    }
    /// <summary>
    /// 添加好友被接受通知响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1125)]
    public struct NotifyAddFriendAcceptedByMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(1)]
        public int FriendId;
    }
    /// <summary>
    /// 添加好友被拒绝通知响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1128)]
    public struct NotifyAddFriendRejectedByMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(1)]
        public int FriendId;
        /// <summary>
        /// 是否免打扰（免打扰的情况下应该视为已拒绝）
        /// </summary>
        [Key(2)]
        public bool IsQuiet;
    }
    /// <summary>
    /// 通知好友添加
    /// </summary>
    [MessagePackObject]
    [NetMessage(1119)]
    public struct NotifyFriendAddedByMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 添加的好友信息
        /// </summary>
        [Key(1)]
        public Friend Friend;
    }
    /// <summary>
    /// 通知添加好友被接受
    /// </summary>
    [MessagePackObject]
    [NetMessage(1140)]
    public struct NotifyAcceptedFriendRelationByMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
        /// <summary>
        /// 请求的好友关系
        /// </summary>
        [Key(1)]
        public FriendRelation Relation;
        /// <summary>
        /// 当前好友关系状态
        /// </summary>
        [Key(2)]
        public FriendRelationState RelationState;
    }
    #endregion

    #region Friend
    /// <summary>
    /// 通知初始化好友列表
    /// </summary>
    [MessagePackObject]
    [NetMessage(1116)]
    public struct NotifyInitFriendsMsg
    {
        /// <summary>
        /// 好友列表
        /// </summary>
        [Key(0)]
        public List<Friend> Friends;
    }
    /// <summary>
    /// 修改好友备注请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1129)]
    public struct ModifyFriendRemarkReqMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
        /// <summary>
        /// 备注
        /// </summary>
        [Key(1)]
        public string Remark;
    }
    /// <summary>
	/// 修改好友备注响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1130)]
    public struct ModifyFriendRemarkRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(1)]
        public int FriendId;
        /// <summary>
        /// 备注
        /// </summary>
        [Key(2)]
        public string Remark;
    }
    /// <summary>
    /// 通知删除好友
    /// </summary>
    [MessagePackObject]
    [NetMessage(1122)]
    public struct NotifyFriendRemovedByMsg
    {
        /// <summary>
        /// 删除的好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
    }
    /// <summary>
	/// 通知更新好友信息
	/// </summary>
    [MessagePackObject]
    [NetMessage(1147)]
    public struct NotifyFriendInfoChangedMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
        /// <summary>
        /// 基本信息
        /// </summary>
        [Key(1)]
        public PlayerInfo Info;
    }
    /// <summary>
    /// 通知更新好友亲密度
    /// </summary>
    [MessagePackObject]
    [NetMessage(1148)]
    public struct NotifyFriendIntimacyChangedMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
        /// <summary>
        /// 亲密度
        /// </summary>
        [Key(1)]
        public int Intimacy;
    }
    /// <summary>
    /// 通知好友上线提示
    /// </summary>
    [MessagePackObject]
    [NetMessage(1352)]
    public struct NotifyFriendOnlineHintMsg
    {
        /// <summary>
        /// 好友编号
        /// </summary>
        [Key(0)]
        public int FriendId;
    }
    /// <summary>
    /// 踢出家族成员请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1311)]
    public struct KickoutFamilyReqMsg
    {
        /// <summary>
        /// 成员编号
        /// </summary>
        [Key(0)]
        public int MemberId;
    }
    /// <summary>
    /// 踢出家族成员响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1312)]
    public struct KickoutFamilyRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 成员编号
        /// </summary>
        [Key(1)]
        public int MemberId;
    }
    #endregion

    #region Room
    /// <summary>
    /// 加入房间请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1083)]
    public struct JoinRoomReqMsg
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        [Key(0)]
        public long RoomId;
        /// <summary>
        /// 组
        /// </summary>
        [Key(1)]
        public int Union;
        /// <summary>
        /// 位置
        /// </summary>
        [Key(2)]
        public int Index;
    }
    /// <summary>
    /// 加入房间响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1084)]
    public struct JoinRoomRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 房间
        /// </summary>
        [Key(1)]
        public Room Room;
    }
    /// <summary>
    /// 离开房间响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1087)]
    public struct LeaveRoomRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 踢出房间成员请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1089)]
    public struct KickoutRoomMemberReqMsg
    {
        /// <summary>
        /// 被踢出的玩家编号
        /// </summary>
        [Key(0)]
        public int KickedoutUserId;
    }
    /// <summary>
    /// 踢出房间成员响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1090)]
    public struct KickoutRoomMemberRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 通知被邀请加入房间
    /// </summary>
    [MessagePackObject]
    [NetMessage(1099)]
    public struct NotifyInvitedByRoomMsg
    {
        /// <summary>
        /// 邀请
        /// </summary>
        [Key(0)]
        public RoomInviteInfo Info;
    }
    /// <summary>
    /// 移动到指定房间成员位置请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1100)]
    public struct MoveToRoomMemberReqMsg
    {
        /// <summary>
        /// 组
        /// </summary>
        [Key(0)]
        public int Union;
        /// <summary>
        /// 位置
        /// </summary>
        [Key(1)]
        public int Index;
    }
    /// <summary>
    /// 移动到指定房间成员位置响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1101)]
    public struct MoveToRoomMemberRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 准备就绪响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1092)]
    public struct MakeRoomMemberReadyRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 准备就绪取消响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1095)]
    public struct MakeRoomMemberNotReadyRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }

    /// <summary>
    /// 通知加入房间
    /// </summary>
    [MessagePackObject]
    [NetMessage(1085)]
    public struct NotifyJoinRoomMsg
    {
        /// <summary>
        /// 队伍位置
        /// </summary>
        [Key(0)]
        public int TeamIndex;
        /// <summary>
        /// 成员位置
        /// </summary>
        [Key(1)]
        public int MemberIndex;
        /// <summary>
        /// 玩家编号
        /// </summary>
        [Key(2)]
        public int UserId;
        /// <summary>
        /// 玩家信息
        /// </summary>
        [Key(3)]
        public PlayerInfo Info;
        /// <summary>
		/// 是否房主
		/// </summary>
        [Key(4)]
        public bool IsOwner;
        /// <summary>
        /// 状态
        /// </summary>
        [Key(5)]
        public RoomMemberState State;
    }
    #endregion

    #region FightNotifications
    /// <summary>
    /// 通知连线格子
    /// </summary>
    [MessagePackObject]
    [NetMessage(1020)]
    public struct NotifyConnectLineCellMsg
    {
        /// <summary>
        /// 操作人编号
        /// </summary>
        [Key(0)]
        public int OperatorId;
        /// <summary>
        /// 组
        /// </summary>
        [Key(1)]
        public int Union;
        /// <summary>
        /// 星经过的路径
        /// </summary>
        [Key(2)]
        public List<LinePoint> Path;
        /// <summary>
        /// 起始点Id
        /// </summary>
        [Key(3)]
        public long StartCellId;
        /// <summary>
        /// 结束点Id
        /// </summary>
        [Key(4)]
        public long EndCellId;
    }
    /// <summary>
    /// 通知交换格子顺序
    /// </summary>
    [MessagePackObject]
    [NetMessage(1024)]
    public struct NotifyGridCellPosExchangeMsg
    {
        /// <summary>
        /// 战局网格编号
        /// </summary>
        [Key(0)]
        public long LineGridId;
        /// <summary>
        /// 交换指令
        /// </summary>
        [Key(1)]
        public LineCellPositionExchangeInfo Exchange;
    }
    /// <summary>
    /// One swap order for two cell positions on a fight grid. It is sent inside
    /// NotifyGridCellPosExchangeMsg and as each element of
    /// NotifyGridBatchCellPosExchangeMsg.BatchExchange.
    /// </summary>
    [MessagePackObject]
    public struct LineCellPositionExchangeInfo
    {
        /// <summary>
        /// 位置1
        /// </summary>
        [Key(0)]
        public LinePoint Point1;
        /// <summary>
        /// 位置2
        /// </summary>
        [Key(1)]
        public LinePoint Point2;
    }
    /// <summary>
    /// 通知批量交换格子顺序
    /// </summary>
    [MessagePackObject]
    [NetMessage(1207)]
    public struct NotifyGridBatchCellPosExchangeMsg
    {
        /// <summary>
        /// 战局网格编号
        /// </summary>
        [Key(0)]
        public long LineGridId;
        /// <summary>
        /// 批量交换指令
        /// </summary>
        [Key(1)]
        public List<LineCellPositionExchangeInfo> BatchExchange;
    }
    /// <summary>
    /// 通知格子销毁
    /// </summary>
    [MessagePackObject]
    [NetMessage(1225)]
    public struct NotifyGridCellDestroyedMsg
    {
        /// <summary>
        /// 战局网格编号
        /// </summary>
        [Key(0)]
        public long LineGridId;
        /// <summary>
        /// 格子编号
        /// </summary>
        [Key(1)]
        public long CellId;
    }
    /// <summary>
    /// 通知退回格子信息
    /// </summary>
    [MessagePackObject]
    [NetMessage(1285)]
    public struct NotifyBackoutGridCellTerrainMsg
    {
        /// <summary>
        /// 战局网格编号
        /// </summary>
        [Key(0)]
        public long LineGridId;
        /// <summary>
        /// 格子位置组
        /// </summary>
        [Key(1)]
        public List<LinePoint> Points;
        /// <summary>
        /// 地形
        /// </summary>
        [Key(2)]
        public Models.Interface.Terrain Terrain;
    }

    /// <summary>
    /// 通知使用技能
    /// </summary>
    [MessagePackObject]
    [NetMessage(1023)]
    public struct NotifyFireSkillMsg
    {
        /// <summary>
        /// 技能实体编号
        /// </summary>
        [Key(0)]
        public long SkillEntityId;
        /// <summary>
        /// 格子编号组
        /// </summary>
        [Key(1)]
        public List<long> Cells;
    }
    /// <summary>
    /// 通知对格子使用技能
    /// </summary>
    [MessagePackObject]
    [NetMessage(1115)]
    public struct NotifyFireSkillToCellMsg
    {
        /// <summary>
        /// 技能实体编号
        /// </summary>
        [Key(0)]
        public long SkillEntityId;
        /// <summary>
        /// 格子编号
        /// </summary>
        [Key(1)]
        public long CellId;
        /// <summary>
        /// 格子编号组
        /// </summary>
        [Key(2)]
        public List<long> Cells;
    }
    /// <summary>
    /// 通知对批量格子使用技能
    /// </summary>
    [MessagePackObject]
    [NetMessage(1222)]
    public struct NotifyFireSkillToCellsMsg
    {
        /// <summary>
        /// 技能实体编号
        /// </summary>
        [Key(0)]
        public long SkillEntityId;
        /// <summary>
        /// 格子编号组
        /// </summary>
        [Key(1)]
        public List<long> Cells;
    }
    /// <summary>
    /// 通知对玩家使用技能
    /// </summary>
    [MessagePackObject]
    [NetMessage(1219)]
    public struct NotifyFireSkillToPlayerMsg
    {
        /// <summary>
        /// 技能实体编号
        /// </summary>
        [Key(0)]
        public long SkillEntityId;
        /// <summary>
        /// 目标编号
        /// </summary>
        [Key(1)]
        public int TargetUserId;
        /// <summary>
        /// 格子编号组
        /// </summary>
        [Key(2)]
        public List<long> Cells;
    }
    /// <summary>
    /// 通知进入战斗
    /// </summary>
    [MessagePackObject]
    [NetMessage(1013)]
    public struct NotifyEnterFightMsg
    {
        /// <summary>
        /// 玩家
        /// </summary>
        [Key(0)]
        public Player Player;
    }
    /// <summary>
    /// 战局匹配轮通知
    /// </summary>
    [MessagePackObject]
    [NetMessage(1061)]
    public struct NotifyFightMatchRoundChangedMsg
    {
        /// <summary>
        /// 轮次
        /// </summary>
        [Key(0)]
        public FightMatchRound Round;
    }
    /// <summary>
    /// 推送战局领奖消息
    /// </summary>
    [MessagePackObject]
    [NetMessage(1191)]
    public struct NotifyFightAwardCompletedMsg
    {
        /// <summary>
        /// 地图名
        /// </summary>
        [Key(0)]
        public string MapName;
    }
    /// <summary>
    /// 通知获取积分炸弹
    /// </summary>
    [MessagePackObject]
    [NetMessage(1387)]
    public struct NotifyGetScoreBombMsg
    {
        /// <summary>
        /// 玩家获取炸弹积分的位置
        /// </summary>
        [Key(0)]
        public LinePoint GetAtPosition;
    }
    #endregion

    #region BlockFriendNotifications
    /// <summary>
    /// 通知初始化屏蔽名单
    /// </summary>
    [MessagePackObject]
    [NetMessage(1172)]
    public struct NotifyInitBlocksMsg
    {
        /// <summary>
        /// 屏蔽列表
        /// </summary>
        [Key(0)]
        public List<Block> Blocks;
    }
    /// <summary>
    /// 通知更新屏蔽玩家信息
    /// </summary>
    [MessagePackObject]
    [NetMessage(1177)]
    public struct NotifyBlockInfoChangedMsg
    {
        /// <summary>
        /// 屏蔽玩家编号
        /// </summary>
        [Key(0)]
        public int BlockId;
        /// <summary>
        /// 基本信息
        /// </summary>
        [Key(1)]
        public PlayerInfo Info;
    }
    #endregion


    #region Contest
    /// <summary>
    /// 通知挑战赛进入下一轮的准备时间
    /// </summary>
    [MessagePackObject]
    [NetMessage(1280)]
    public struct NotifyContestReadyMsg
    {
        /// <summary>
        /// 倒计时(秒)
        /// </summary>
        [Key(0)]
        public int RemainingReadyTime;
    }
    /// <summary>
    /// 通知挑战赛某轮已经开始匹配战斗
    /// </summary>
    [MessagePackObject]
    [NetMessage(1286)]
    public struct NotifyContestRoundStartedMsg
    {
        /// <summary>
        /// 当前轮次号
        /// </summary>
        [Key(0)]
        public int RoundNumber;
        /// <summary>
        /// 过时界限
        /// </summary>
        [Key(1)]
        public int ObsoleteScore;
        /// <summary>
        /// 自己的排行信息
        /// </summary>
        [Key(2)]
        public ContestRank MyRank;
        /// <summary>
        /// 前十名成员的信息
        /// </summary>
        [Key(3)]
        public List<ContestRank> Ranks;
    }
    /// <summary>
    /// 通知挑战赛本轮已经结束
    /// </summary>
    [MessagePackObject]
    [NetMessage(1287)]
    public struct NotifyContestRoundFinishedMsg
    {
        /// <summary>
        /// 参赛人列表
        /// </summary>
        [Key(0)]
        public List<ContestRank> Ranks;
        /// <summary>
        /// 我的信息
        /// </summary>
        [Key(1)]
        public ContestRank MyRank;
        /// <summary>
        /// 是过时复活
        /// </summary>
        [Key(2)]
        public bool IsObsoleted;
        /// <summary>
        /// 是全部结束
        /// </summary>
        [Key(3)]
        public bool IsOver;
        /// <summary>
        /// 是决赛前夕
        /// </summary>
        [Key(4)]
        public bool IsBeforeOver;
    }
    /// <summary>
    /// 通知挑战赛结算数据
    /// </summary>
    [MessagePackObject]
    [NetMessage(1288)]
    public struct NotifyContestSettlementMsg
    {
        /// <summary>
        /// 参赛人列表
        /// </summary>
        [Key(0)]
        public List<ContestRank> Ranks;
        /// <summary>
        /// 自己刚刚获得的名次
        /// </summary>
        [Key(1)]
        public ContestRank MyRank;
        /// <summary>
        /// 挂起的战斗数据
        /// </summary>
        [Key(2)]
        public int PendingFightCount;
    }
    #endregion

    #region Family
    /// <summary>
    /// 修改家族名称请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1320)]
    public struct ModifyFamilyNameReqMsg
    {
        /// <summary>
        /// 名称
        /// </summary>
        [Key(0)]
        public string Name;
    }
    /// <summary>
    /// 修改家族名称响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1321)]
    public struct ModifyFamilyNameRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 修改成员家族身份请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1313)]
    public struct ModifyFamilyIdentityReqMsg
    {
        /// <summary>
        /// 成员编号
        /// </summary>
        [Key(0)]
        public int MemberId;
        /// <summary>
        /// 身份
        /// </summary>
        [Key(1)]
        public FamilyIdentity Identity;
    }
    /// <summary>
    /// 修改成员家族身份响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1314)]
    public struct ModifyFamilyIdentityRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 成员编号
        /// </summary>
        [Key(1)]
        public int MemberId;
    }
    /// <summary>
    /// 退出家族响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1306)]
    public struct LeaveFamilyRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 推送加入家族消息
    /// </summary>
    [MessagePackObject]
    [NetMessage(1317)]
    public struct NotifyJoinFamilyMsg
    {
        /// <summary>
        /// 家族信息
        /// </summary>
        [Key(0)]
        public Family Family;
    }
    #endregion

    #region GameServer
    /// <summary>
    /// 加入游戏请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(MessageIDs.LWR_JOIN_GAME)]
    public struct JoinGameReqMsg
    {
        /// <summary>
        /// 服务器名
        /// </summary>
        [Key(0)]
        public string ServerName;
    }
    /// <summary>
	/// 加入游戏响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(MessageIDs.WLR_JOIN_GAME)]
    public struct JoinGameRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
	/// 离开游戏请求
	/// </summary>
    [MessagePackObject]
    [NetMessage(1031)]
    public struct LeaveGameReqMsg
    {
        /// <summary>
        /// 服务器名
        /// </summary>
        [Key(0)]
        public string ServerName;
    }
    /// <summary>
	/// 离开游戏响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1032)]
    public struct LeaveGameRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    #endregion

    #region Message Board
    /// <summary>
    /// 添加到留言板请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1221)]
    public struct MessageBoardSendReqMsg
    {
        /// <summary>
        /// 收件人
        /// </summary>
        [Key(0)]
        public int ReceiverId;
        /// <summary>
        /// 内容
        /// </summary>
        [Key(1)]
        public string Content;
    }
    /// <summary>
	/// 添加到留言板响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1223)]
    public struct MessageBoardSendRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 留言板阅读最近添加的留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1226)]
    public struct MessageBoardGetLatestReceivedItemsReqMsg
    {
        /// <summary>
        /// 是否空
        /// </summary>
        [Key(0)]
        public bool IsEmpty;
        /// <summary>
        /// 顶部标识
        /// </summary>
        [Key(1)]
        public long TopItemId;
    }
    /// <summary>
    /// 留言板阅读最近添加的留言响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1227)]
    public struct MessageBoardGetLatestReceivedItemsRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 列表
        /// </summary>
        [Key(1)]
        public List<MessageBoardItem> Items;
        /// <summary>
        /// 阅读标记ID
        /// </summary>
        [Key(2)]
        public long ReadItemId;
    }
    /// <summary>
    /// 留言板阅读他人留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1249)]
    public struct MessageBoardGetMoreOtherReceivedItemsReqMsg
    {
        /// <summary>
        /// 留言板编号
        /// </summary>
        [Key(0)]
        public int UserId;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(1)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板阅读他人留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1250)]
    public struct MessageBoardGetMoreOtherReceivedItemsRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 留言板编号
        /// </summary>
        [Key(1)]
        public int UserId;
        /// <summary>
        /// 列表
        /// </summary>
        [Key(2)]
        public List<MessageBoardItem> Items;
    }
    /// <summary>
    /// 留言板阅读更多留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1230)]
    public struct MessageBoardGetMoreReceivedItemsReqMsg
    {
        /// <summary>
        /// 标识
        /// </summary>
        [Key(0)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板阅读更多留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1231)]
    public struct MessageBoardGetMoreReceivedItemsRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 列表
        /// </summary>
        [Key(1)]
        public List<MessageBoardItem> Items;
    }
    /// <summary>
	/// 留言板标记最近添加的留言已读请求
	/// </summary>
    [MessagePackObject]
    [NetMessage(1234)]
    public struct MessageBoardReadLatestReceivedItemsReqMsg
    {
        /// <summary>
        /// 标识
        /// </summary>
        [Key(0)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板标记最近添加的留言已读响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1235)]
    public struct MessageBoardReadLatestReceivedItemsRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 留言板移除普通留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1236)]
    public struct MessageBoardRemoveReceivedItemReqMsg
    {
        /// <summary>
        /// 标识
        /// </summary>
        [Key(0)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板移除普通留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1237)]
    public struct MessageBoardRemoveReceivedItemRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(1)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板移除所有普通留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1241)]
    public struct MessageBoardClearReceivedItemsRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    /// <summary>
    /// 留言板置顶留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1272)]
    public struct MessageBoardMakeTopReqMsg
    {
        /// <summary>
        /// 标识
        /// </summary>
        [Key(0)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板置顶留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1273)]
    public struct MessageBoardMakeTopRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(1)]
        public long ItemId;
    }
    /// <summary>
    /// 留言板点赞留言请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1270)]
    public struct MessageBoardLikeReqMsg
    {
        /// <summary>
        /// 留言板编号
        /// </summary>
        [Key(0)]
        public int TargetId;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(1)]
        public long ItemId;
    }
    /// <summary>
	/// 留言板点赞留言响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1271)]
    public struct MessageBoardLikeRspMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 留言板编号
        /// </summary>
        [Key(1)]
        public int TargetId;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(2)]
        public long ItemId;
    }
    #endregion

    #region Setting
    /// <summary>
    /// 修改设置请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1110)]
    public struct ModifySettingsReqMsg
    {
        /// <summary>
        /// 设置
        /// </summary>
        [Key(0)]
        public string Settings;
    }
    /// <summary>
    /// 修改设置响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1111)]
    public struct ModifySettingsRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
    }
    #endregion

    #region Fight
    /// <summary>
    /// 模式更改请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1353)]
    public struct LastStandChangeAttackModeReqMsg
    {
        /// <summary>
        /// 攻击模式
        /// </summary>
        [Key(0)]
        public LastStandAttackMode AttackMode;
    }
    /// <summary>
	/// 模式更改响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1354)]
    public struct LastStandChangeAttackModeRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 攻击模式
        /// </summary>
        [Key(1)]
        public LastStandAttackMode AttackMode;
    }
    /// <summary>
    /// 推送生存模式恢复战斗
    /// </summary>
    [MessagePackObject]
    [NetMessage(1351)]
    public struct LastStandModeRestoreSyncDataMsg
    {
        /// <summary>
        /// 同步数据
        /// </summary>
        [Key(0)]
        public LastStandModeRestoreFightSyncData Data;
    }
    #endregion

    #region FriendsAction
    /// <summary>
    /// 喜欢请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1349)]
    public struct LikeReqMsg
    {
        /// <summary>
        /// 目标编号
        /// </summary>
        [Key(0)]
        public int TargetId;
    }
    /// <summary>
	/// 喜欢响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1350)]
    public struct LikeRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 目标编号
        /// </summary>
        [Key(1)]
        public int TargetId;
    }
    /// <summary>
    /// 点赞照片请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1266)]
    public struct LikePhotoReqMsg
    {
        /// <summary>
        /// 目标编号
        /// </summary>
        [Key(0)]
        public int TargetId;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(1)]
        public long PhotoId;
    }
    /// <summary>
	/// 点赞照片响应
	/// </summary>
    [MessagePackObject]
    [NetMessage(1267)]
    public struct LikePhotoRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 目标编号
        /// </summary>
        [Key(1)]
        public int TargetId;
        /// <summary>
        /// 标识
        /// </summary>
        [Key(2)]
        public long PhotoId;
    }
    #endregion

    #region Catalog
    /// <summary>
    /// 通知购买付费商品
    /// </summary>
    [MessagePackObject]
    [NetMessage(1340)]
    public struct NotifyBuyMoneyGoodsMsg
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 配置名
        /// </summary>
        [Key(1)]
        public string DefineName;
    }
    #endregion

    #region Fashion
    /// <summary>
    /// 更换时装请求
    /// </summary>
    [MessagePackObject]
    [NetMessage(1372)]
    public struct ModifyRoleFashionReqMsg
    {
        /// <summary>
        /// 配置名
        /// </summary>
        [Key(0)]
        public string RoleDefineName;
        /// <summary>
        /// 配置名
        /// </summary>
        [Key(1)]
        public string FashionDefineName;
    }
    /// <summary>
    /// 更换时装响应
    /// </summary>
    [MessagePackObject]
    [NetMessage(1373)]
    public struct ModifyRoleFashionRspMsg
    {
        /// <summary>
        /// 错误码
        /// </summary>
        [Key(0)]
        public int ErrorCode;
        /// <summary>
        /// 配置名
        /// </summary>
        [Key(1)]
        public string RoleDefineName;
        /// <summary>
        /// 配置名
        /// </summary>
        [Key(2)]
        public string FashionDefineName;
    }
    #endregion
}
