using Models;
using Models.Msgs;
using Network;
using System;

namespace AppCore
{
    /// <summary>
    /// 战斗匹配管理器
    /// </summary>
    public class FightMatchManager : global::Common.Singleton<FightMatchManager>
    {
        #region 属性

        /// <summary>
        /// 当前对局信息
        /// </summary>
        public FightMatchRound Round { get; private set; } = null;

        /// <summary>
        /// 开始匹配
        /// </summary>
        /// 
        /// (战斗匹配管理器, 错误码)
        public Action<FightMatchManager, int> OnStartMatch { get; set; }

        /// <summary>
        /// 开始快捷匹配
        /// </summary>
        /// 
        /// (战斗匹配管理器, 错误码)
        public Action<FightMatchManager, int> OnStartQuickMatch { get; set; }

        /// <summary>
        /// 停止匹配
        /// </summary>
        /// 
        /// (战斗匹配管理器, 错误码)
        public Action<FightMatchManager, int> OnStopMatch { get; set; }

        /// <summary>
        /// 通知开始匹配
        /// </summary>
        /// 
        /// (战斗匹配管理器)
        public Action<FightMatchManager> OnNotifyStartMatch { get; set; }

        /// <summary>
        /// 通知停止匹配
        /// </summary>
        /// 
        /// (战斗匹配管理器)
        public Action<FightMatchManager> OnNotifyStopMatch { get; set; }        

        /// <summary>
        /// 通知对局信息改变
        /// </summary>
        /// 
        /// (战斗匹配管理器)
        public Action<FightMatchManager> OnNotifyRoundChanged { get; set; }

        /// <summary>
        /// 通知匹配成功
        /// </summary>
        /// 
        /// (战斗匹配管理器)
        public Action<FightMatchManager> OnNotifyMatchSuccess { get; set; }

        /// <summary>
        /// 通知匹配失败
        /// </summary>
        /// 
        /// (战斗匹配管理器)
        public Action<FightMatchManager> OnNotifyMatchFail { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 开始战斗匹配
        /// </summary>
        public void Start()
        {
            // 注册进入战斗匹配响应
            NetClientServiceManager.Instance.RegisterHandler<StartFightMatchRspMsg>(HandleStartFightMatchRspMsg);

            // 注册进入快捷战斗匹配响应
            NetClientServiceManager.Instance.RegisterHandler<StartFightQuickMatchRspMsg>(HandleStartFightQuickMatchRspMsg);

            // 注册退出战斗匹配响应
            NetClientServiceManager.Instance.RegisterHandler<StopFightMatchRspMsg>(HandleStopFightMatchRspMsg);

            // 注册开始战斗匹配通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyStartFightMatchMsg>(HandleNotifyStartFightMatchMsg);

            // 注册停止战斗匹配通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyStopFightMatchMsg>(HandleNotifyStopFightMatchMsg);            

            // 注册战斗对局信息改变通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyFightMatchRoundChangedMsg>(HandleNotifyFightMatchRoundChangedMsg);

            // 注册战斗匹配成功通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyFightMatchSuccessMsg>(HandleNotifyFightMatchSuccessMsg);

            // 注册战斗匹配失败通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyFightMatchFailMsg>(HandleNotifyFightMatchFailMsg);
        }

        /// <summary>
        /// 停止战斗匹配
        /// </summary>
        public void Stop()
        {
            // 注销进入战斗匹配响应
            NetClientServiceManager.Instance.UnregisterHandler<StartFightMatchRspMsg>();

            // 注销进入快捷战斗匹配响应
            NetClientServiceManager.Instance.UnregisterHandler<StartFightQuickMatchRspMsg>();

            // 注销退出战斗匹配响应
            NetClientServiceManager.Instance.UnregisterHandler<StopFightMatchRspMsg>();

            // 注销开始战斗匹配通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyStartFightMatchMsg>();

            // 注销停止战斗匹配通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyStopFightMatchMsg>();            

            // 注销战斗对局信息改变通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFightMatchRoundChangedMsg>();

            // 注销战斗匹配成功通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFightMatchSuccessMsg>();

            // 注销战斗匹配失败通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFightMatchFailMsg>();
        }

        /// <summary>
        /// 开始战斗匹配
        /// </summary>
        /// <returns>错误码</returns>
        /// 
        /// ErrorCode.Success                      成功
        /// ErrorCodes.ERR_UnknowErr                未知错误        
        /// ErrorCodes.ERR_MapNotFound              地图不存在
        /// ErrorCodes.ERR_RoomModeIsInvalid        房间模式不合法
        /// ErrorCodes.ERR_PlayerLeftTimesNotEnough 玩家次数不足
        /// ErrorCodes.ERR_PlayerIsNotRoomMaster    玩家不是房主
        /// ErrorCodes.ERR_GameModeIsNotMatch       对局模式不匹配        
        /// ErrorCodes.ERR_PlayerNotSelectedMap     玩家未选择地图        
        /// ErrorCodes.ERR_PlayerActorIsDuplicate   玩家英雄重名        
        /// ErrorCodes.ERR_PlayerSkillIsValid       玩家技能不合法        
        /// ErrorCodes.ERR_PropIsNotExist           道具不存在
        /// ErrorCodes.ERR_MapIsDisabled            地图不可用
        /// ErrorCodes.ERR_MapReleaseTimeInvalid    地图上线时间不合法
        /// ErrorCodes.ERR_RoomModeIsNotMatch       房间模式不匹配
        /// ErrorCodes.ERR_RoomMemberNotReady       房间成员没有准备
        /// ErrorCodes.ERR_RoomMemberCountNotEqual  房间成员人数不相等
        /// ErrorCodes.ERR_MapCampIsIncomplete      地图阵营未设置完成
        /// ErrorCodes.ERR_MustInRoom               必须在房间中
        /// ErrorCodes.ERR_CampCountNotEqual        阵营人数不相等
        /// ErrorCodes.ERR_PlayerIsFighting         玩家在战斗中
        /// ErrorCodes.ERR_MapTypeIsInvalid         地图类型不合法
        /// ErrorCodes.ERR_PlayerIsMatching         玩家在匹配中
        /// ErrorCodes.ERR_PlayerNotSelectedActor   玩家未选择英雄
        /// ErrorCodes.ERR_GuideStatusNotCompleted  玩家新手状态未完成
        /// ErrorCodes.ERR_CampGuideStatusDuplicate 队伍内相同新手状态玩家过多
        /// ErrorCodes.ERR_SendError                发送错误
        /// ErrorCodes.ERR_NetworkError             网络错误
        public int StartMatch()
        {
            // The request carries no map or settings. The server checks the player's current room
            // and choices, which is why the server-side error list is long. Those codes arrive
            // through OnStartMatch, not from this return value.
            var request = new StartFightMatchReqMsg();

            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            // When the send fails, 9 is returned instead of Success, and no response follows.
            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// 开始快捷匹配
        /// </summary>
        /// <param name="mapName">地图名称</param>
        /// <returns>错误码</returns>
        /// 
        /// ErrorCode.Success                          成功
        /// ErrorCodes.ERR_UnknowErr                    未知错误        
        /// ErrorCodes.ERR_MapNotFound                  地图不存在
        /// ErrorCodes.ERR_RoomModeIsInvalid            房间模式不合法
        /// ErrorCodes.ERR_PlayerLeftTimesNotEnough     玩家次数不足
        /// ErrorCodes.ERR_PlayerIsNotRoomMaster        玩家不是房主
        /// ErrorCodes.ERR_GameModeIsNotMatch           对局模式不匹配        
        /// ErrorCodes.ERR_PlayerNotSelectedMap         玩家未选择地图        
        /// ErrorCodes.ERR_PlayerActorIsDuplicate       玩家英雄重名        
        /// ErrorCodes.ERR_PlayerSkillIsValid           玩家技能不合法        
        /// ErrorCodes.ERR_PropIsNotExist               道具不存在
        /// ErrorCodes.ERR_MapIsDisabled                地图不可用
        /// ErrorCodes.ERR_MapReleaseTimeInvalid        地图上线时间不合法
        /// ErrorCodes.ERR_RoomModeIsNotMatch           房间模式不匹配
        /// ErrorCodes.ERR_RoomMemberNotReady           房间成员没有准备
        /// ErrorCodes.ERR_RoomMemberCountNotEqual      房间成员人数不相等
        /// ErrorCodes.ERR_MapCampIsIncomplete          地图阵营未设置完成
        /// ErrorCodes.ERR_MustInRoom                   必须在房间中
        /// ErrorCodes.ERR_CampCountNotEqual            阵营人数不相等
        /// ErrorCodes.ERR_PlayerIsFighting             玩家在战斗中
        /// ErrorCodes.ERR_MapTypeIsInvalid             地图类型不合法
        /// ErrorCodes.ERR_PlayerIsMatching             玩家在匹配中
        /// ErrorCodes.ERR_PlayerNotSelectedActor       玩家未选择英雄
        /// ErrorCodes.ERR_GuideStatusNotCompleted      玩家新手状态未完成
        /// ErrorCodes.ERR_PlayerMatchingNotReady       玩家匹配条件不符
        /// ErrorCodes.ERR_PlayerMatchingPlayerNotEnough队伍人数不足
        /// ErrorCodes.ERR_CampGuideStatusDuplicate     队伍内相同新手状态玩家过多
        /// ErrorCodes.ERR_PlayerMatchingPlayerTooMany  队伍人数过多
        /// ErrorCodes.ERR_SendError                    发送错误
        /// ErrorCodes.ERR_NetworkError                 网络错误
        public int StartQuickMatch(string mapName)
        {
            // The map name is sent as given. Team-size and matching-condition errors come back
            // through OnStartQuickMatch.
            var request = new StartFightQuickMatchReqMsg()
            {
                MapName = mapName
            };

            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            // When the send fails, 9 is returned and no response follows.
            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// 停止战斗匹配
        /// </summary>
        /// <returns>错误码</returns>
        /// 
        /// ErrorCode.Success                  成功
        /// ErrorCodes.ERR_UnknowErr            未知错误        
        /// ErrorCodes.ERR_PlayerNotMatching    玩家未匹配
        /// ErrorCodes.ERR_PlayerNotMatchReady  玩家未准备好匹配
        /// ErrorCodes.ERR_MatchTimeNotEnough   匹配冷却时间未到
        /// ErrorCodes.ERR_SendError            发送错误
        /// ErrorCodes.ERR_NetworkError         网络错误
        public int StopMatch()
        {
            // Round is not cleared here or in the stop response. It is cleared only when
            // NotifyStopFightMatchMsg, a success notification or a failure notification arrives.
            var request = new StopFightMatchReqMsg();

            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;            

            // When the send fails, 9 is returned and no response follows.
            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// 处理进入战斗匹配的响应
        /// </summary>
        private void HandleStartFightMatchRspMsg(INetClientService service, NetPackage package)
        {
            var response = package.GetMessage<StartFightMatchRspMsg>();

            // Round is replaced only on success. After a failed start, any earlier Round stays as
            // it is.
            if (response.ErrorCode == ErrorCode.Success)
                Round = response.Round;

            // Listeners run after Round is set, so on success they can read the new round.
            OnStartMatch?.Invoke(this, response.ErrorCode);
        }

        /// <summary>
        /// 处理进入快捷战斗匹配的响应
        /// </summary>
        private void HandleStartFightQuickMatchRspMsg(INetClientService service, NetPackage package)
        {
            var response = package.GetMessage<StartFightQuickMatchRspMsg>();

            if (response.ErrorCode == ErrorCode.Success)
                Round = response.Round;

            // Same rule as the normal start: Round changes only on success, before listeners run.
            OnStartQuickMatch?.Invoke(this, response.ErrorCode);
        }

        /// <summary>
        /// 处理退出战斗匹配的响应
        /// </summary>
        private void HandleStopFightMatchRspMsg(INetClientService service, NetPackage package)
        {
            var response = package.GetMessage<StopFightMatchRspMsg>();
            // Only the error code is passed on. Matching state and Round change when the stop
            // notification arrives.
            OnStopMatch?.Invoke(this, response.ErrorCode);
        }

        /// <summary>
        /// 处理开始战斗匹配通知
        /// </summary>
        private void HandleNotifyStartFightMatchMsg(INetClientService service, NetPackage package)
        {
            // This notification changes no state here. Round is set by the start responses or by
            // round-change notifications.
            OnNotifyStartMatch?.Invoke(this);
        }

        /// <summary>
        /// 处理停止战斗匹配通知
        /// </summary>
        private void HandleNotifyStopFightMatchMsg(INetClientService service, NetPackage package)
        {
            // Round is cleared before the callback, so listeners see no round once matching has
            // stopped.
            Round = null;
            OnNotifyStopMatch?.Invoke(this);
        }        

        /// <summary>
        /// 处理战斗对局信息改变通知
        /// </summary>
        private void HandleNotifyFightMatchRoundChangedMsg(INetClientService service, NetPackage package)
        {
            var response = package.GetMessage<NotifyFightMatchRoundChangedMsg>();

            // The server's round replaces the stored one without any check, including a null round
            // if the message carries one.
            Round = response.Round;
            OnNotifyRoundChanged?.Invoke(this);
        }

        /// <summary>
        /// 处理战斗匹配成功通知
        /// </summary>
        private void HandleNotifyFightMatchSuccessMsg(INetClientService service, NetPackage package)
        {
            // A successful match ends the matching round. The battle itself then starts through
            // FightManager's start notification.
            Round = null;
            OnNotifyMatchSuccess?.Invoke(this);
        }

        /// <summary>
        /// 处理战斗匹配失败通知
        /// </summary>
        private void HandleNotifyFightMatchFailMsg(INetClientService service, NetPackage package)
        {
            // Failure clears Round the same way as success and stop, so every way matching ends
            // leaves Round null.
            Round = null;
            OnNotifyMatchFail?.Invoke(this);
        }

        #endregion
    }
}
