/*
 * Manages the client side of a fight: it sends fight requests, turns server responses and
 * notifications into callbacks, and keeps at most one active fight controller. Start registers the
 * network handlers and Stop removes them, so callbacks fire only between those two calls. The
 * request methods report only whether the message was sent, and the server's own result code
 * arrives later through the matching handler and callback. A start-fight notification, or a
 * successful return-fight response, builds a controller from the map's game type and mode and
 * starts it. Quit notifications, disconnects and Stop all clear the Controller property, whose
 * setter stops the controller being replaced.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;
using AppCore.Controllers;

namespace AppCore
{
    /// <summary>
    /// 战斗管理器
    /// </summary>
    public class FightManager : Singleton<FightManager>
    {
        #region 属性

        /// <summary>
        /// Holds the active fight controller and is null outside a fight; every assignment in this
        /// class goes through the Controller setter, so a replaced controller is stopped first.
        /// </summary>
        private IFightController _controller = null;

        /// <summary>
        /// Outside code can only read the current controller; only this manager may swap it.
        /// </summary>
        public IFightController Controller
        {
            get
            {
                return _controller;
            }

            private set
            {                
                // Assigning the instance already held does nothing, so a running controller is
                // never stopped while it is kept.
                if (_controller != value)
                {
                    // The outgoing controller is stopped before the field changes, which keeps at
                    // most one controller running here; assigning null just stops and drops the
                    // current one.
                    if (_controller != null)
                        _controller.Stop();

                    _controller = value;
                }                
            }
        }

        /// <summary>
        /// 开始战斗
        /// </summary>
        /// 
        /// (战斗管理器对象, 错误码, 地图名称)
        public Action<FightManager, int, string> OnStartFight { get; set; }

        /// <summary>
        /// 开始新手战斗
        /// </summary>
        /// 
        /// (战斗管理器对象, 错误码, 地图名称)
        public Action<FightManager, int, string> OnStartGuideFight { get; set; }

        /// <summary>
        /// 通知开始战斗
        /// </summary>
        /// 
        /// (战斗管理器对象)
        public Action<FightManager> OnNotifyStartFight { get; set; }

        /// <summary>
        /// 通知退出战斗前
        /// </summary>
        /// 
        /// (战斗管理器对象)
        public Action<FightManager> OnBeforeNotifyQuitFight { get; set; }

        /// <summary>
        /// 通知退出战斗后
        /// </summary>
        /// 
        /// (战斗管理器对象)
        public Action<FightManager> OnAfterNotifyQuitFight { get; set; }

        /// <summary>
        /// 返回战斗
        /// </summary>
        /// 
        /// (战斗管理器对象, 错误码)
        public Action<FightManager, int> OnReturnFight { get; set; }

        /// <summary>
        /// 通知PVP战斗结算信息
        /// </summary>
        /// 
        /// (战斗管理器对象, 战斗结算信息)
        public Action<FightManager, INotifyFightSettleMsg> OnNotifyPVPFightSettleMsg { get; set; }

        /// <summary>
        /// 通知PVE战斗结算信息
        /// </summary>
        /// 
        /// (战斗管理器对象, 战斗结算信息)
        public Action<FightManager, NotifyPVEModeSettleMsg> OnNotifyPVEFightSettleMsg { get; set; }

        /// <summary>
        /// 通知竞技场战斗结算信息
        /// </summary>
        /// 
        /// (战斗管理器对象, 战斗结算信息)
        public Action<FightManager, NotifyContestSettleMsg> OnNotifyContestFightSettleMsg { get; set; }

        /// <summary>
        /// 通知PVE购买复活
        /// </summary>
        public event Action<FightManager, PVEBuyRebornRspMsg> OnPVEBuyRebornRsp;

        /// <summary>
        /// 通知生存模式战斗结算信息
        /// </summary>
        /// 
        /// (战斗管理器对象, 战斗结算信息)
        public Action<FightManager, NotifyLastStandSettleMsg> OnNotifyLastStandFightSettle { get; set; }

        /// <summary>
        /// 通知新手战斗结算信息
        /// </summary>
        /// 
        /// (战斗管理器对象, 战斗结算信息)
        public Action<FightManager, NotifyGuideFightSettleMsg> OnNotifyGuideFightSettle { get; set; }

        /// <summary>
        /// 通知战斗奖励已下发
        /// </summary>
        /// 
        /// (战斗管理器对象, 地图对象)
        public Action<FightManager, Map> OnNotifyFightAwardCompleted { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 开始战斗
        /// </summary>
        public void Start()
        {            
            // 注册断开连接事件
            NetClientServiceManager.Instance.OnDisconnected += ServiceManagerDisconnected;

            // 注册开始战斗响应
            NetClientServiceManager.Instance.RegisterHandler<StartFightRspMsg>(HandleStartFightRspMsg);

            // 注册开始新手战斗响应
            NetClientServiceManager.Instance.RegisterHandler<StartGuideFightRspMsg>(HandleStartGuideFightRspMsg);

            // 注册战斗开始通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyStartFightMsg>(HandleNotifyStartFightMsg);

            // 注册退出战斗通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyQuitFightMsg>(HandleNotifyQuitFightMsg);

            // 注册返回战斗响应通知
            NetClientServiceManager.Instance.RegisterHandler<ReturnFightRspMsg>(HandleReturnFightRspMsg);

            // 注册趣味模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyFunModeSettleMsg>(HandleNotifyFunModeSettleMsg);

            // 注册竞技模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyCompetitionModeSettleMsg>(HandleNotifyCompetitionModeSettleMsg);

            // 注册房间模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyRoomModeSettleMsg>(HandleNotifyRoomModeSettleMsg);

            // 注册PVE模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyPVEModeSettleMsg>(HandleNotifyPVESettleMsg);

            // 注册竞技场模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyContestSettleMsg>(HandleNotifyContestSettleMsg);

            // 注册生存模式战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyLastStandSettleMsg>(HandleNotifyLastStandSettleMsg);

            // 注册新手战斗结算通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyGuideFightSettleMsg>(HandleNotifyGuideFightSettleMsg);

            // 注册战斗奖励下发完毕通知
            NetClientServiceManager.Instance.RegisterHandler<NotifyFightAwardCompletedMsg>(HandleNotifyFightAwardCompletedMsg);

            // PVE购买复活响应
            NetClientServiceManager.Instance.RegisterHandler<PVEBuyRebornRspMsg>(HandlePVEBuyRebornRspMsg);
        }

        /// <summary>
        /// 停止战斗
        /// </summary>
        public void Stop()
        {
            // Clearing Controller first stops any running fight before the handlers that could
            // start or settle one are removed.
            Controller = null;

            // 注销断开连接事件
            NetClientServiceManager.Instance.OnDisconnected -= ServiceManagerDisconnected;

            // 注销开始战斗响应
            NetClientServiceManager.Instance.UnregisterHandler<StartFightRspMsg>();

            // 注销战斗开始通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyStartFightMsg>();

            // 注销开始新手战斗响应
            NetClientServiceManager.Instance.UnregisterHandler<StartGuideFightRspMsg>();

            // 注销退出战斗通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyQuitFightMsg>();

            // 注销返回战斗响应
            NetClientServiceManager.Instance.UnregisterHandler<ReturnFightRspMsg>();

            // 注销趣味模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFunModeSettleMsg>();

            // 注销竞技模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyCompetitionModeSettleMsg>();

            // 注销房间模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRoomModeSettleMsg>();

            // 注销PVE模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyPVEModeSettleMsg>();

            // 注销竞技场模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyContestSettleMsg>();

            // 注销生存模式战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLastStandSettleMsg>();

            // 注销新手战斗结算通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyGuideFightSettleMsg>();

            // 注销战斗奖励下发完毕通知
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFightAwardCompletedMsg>();

            // 注销PVE购买复活响应
            NetClientServiceManager.Instance.UnregisterHandler<PVEBuyRebornRspMsg>();
        }

        /// <summary>
        /// 开始战斗
        /// </summary>
        /// <param name="mapName">地图名称</param>
        /// <param name="passiveSkills">被动技能列表</param>
        /// <returns>错误码</returns>
        /// 
        /// ErrorCode.Success               成功
        /// ErrorCodes.ERR_OnlyOneFightAllow 只能同时开一场战斗
        /// ErrorCodes.ERR_MapNotFound       地图未找到
        /// ErrorCodes.ERR_MustInRoom        必须房间中
        /// ErrorCodes.ERR_CampCountNotEqual 阵营人数不相等
        /// ErrorCodes.ERR_PlayerIsMatching  玩家在匹配中
        /// ErrorCodes.ERR_MapTypeIsInvalid  地图类型不合法
        /// ErrorCodes.ERR_NotLogin          未登录
        /// ErrorCodes.ERR_SendError         发送错误
        /// ErrorCodes.ERR_NetworkError      网络错误
        public int StartFight(string mapName, List<string> passiveSkills)
        {
            // The map name and passive skills are passed through unchecked; the server does the
            // validation listed above.
            var request = new StartFightReqMsg()
            {
                MapName = mapName,
                PassiveSkillsProps = passiveSkills
            };

            // Success here only means the request left the client; the server's real result comes
            // later through HandleStartFightRspMsg and OnStartFight.
            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            // When the send fails, 9 is returned instead of ErrorCode.Success. No response will
            // arrive for this request.
            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// 开始新手战斗
        /// </summary>
        /// <param name="mapName">地图名称</param>
        /// <returns>错误码</returns>
        /// 
        /// ErrorCode.Success               成功        
        /// ErrorCodes.ERR_NotLogin          未登录
        /// ErrorCodes.ERR_SendError         发送错误
        /// ErrorCodes.ERR_NetworkError      网络错误
        public int StartGuideFight(string mapName)
        {
            var request = new StartGuideFightReqMsg()
            {
                MapName = mapName
            };

            // The server's answer to the guide fight request arrives through
            // HandleStartGuideFightRspMsg and OnStartGuideFight.
            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// 返回正在进行的战斗
        /// </summary>
        /// <returns>错误码</returns>
        public int ReturnFight()
        {
            var request = new ReturnFightReqMsg();

            // The server's answer arrives in HandleReturnFightRspMsg, which also starts a
            // controller when the answer is Success.
            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// PVE购买复活
        /// </summary>
        /// <param name="buy">是否购买</param>
        public int PVEBuyReborn(bool buy)
        {
            // The request is sent whether buy is true or false, so the server hears a refusal too.
            var request = new PVEBuyRebornReqMsg()
            {
                Buy = buy
            };

            // The outcome arrives later through HandlePVEBuyRebornRspMsg and the OnPVEBuyRebornRsp
            // event.
            if (NetClientServiceManager.Instance.Send(ref request))
                return ErrorCode.Success;

            return ErrorCode.NotConnected;
        }

        /// <summary>
        /// Builds and starts the controller for a named map; it is called from the start-fight
        /// notification and from a successful return-fight response, and assigning the new
        /// controller stops any fight that was still running.
        /// </summary>
        private void DoStartFight(string mapName)
        {
            // The map comes from MapManager using the name the server sent, and is used directly.
            var map = MapManager.Instance.GetMapByName(mapName);

            // The controller type depends on GameType first and, for PVP only, on GameMode.
            // Example: a PVP map in LastStand mode gets LastStandFightController, while any PVE
            // map gets PVEFightController whatever its mode.
            switch (map.GameType)
            {
                case GameType.PVP:
                    {
                        switch (map.GameMode)
                        {
                            case GameMode.Fun:
                            // Fun, Competition, Room and Contest all share one controller. Their
                            // settlements also share OnNotifyPVPFightSettleMsg.
                            case GameMode.Competition:
                            case GameMode.Room:
                            case GameMode.Contest:
                                {
                                    // Each start creates a fresh controller for the map; instances
                                    // are never reused between fights.
                                    Controller = new TraditionalPVPFightController(map);
                                }
                                break;

                            case GameMode.LastStand:
                                {
                                    Controller = new LastStandFightController(map);
                                }
                                break;

                            // The guide fight gets its own controller.
                            case GameMode.PvpGuide:
                                {
                                    Controller = new GuidePVPFightController(map);
                                }
                                break;
                        }
                    }
                    break;

                case GameType.PVE:
                    {
                        // PVE has no split by mode here.
                        Controller = new PVEFightController(map);
                    }
                    break;
            }      
            
            // Start runs after the assignment, so the previous controller has already been stopped
            // when this one begins.
            Controller.Start();
        }

        /// <summary>
        /// Runs when the network service reports a disconnect and is hooked up in Start.
        /// </summary>
        private void ServiceManagerDisconnected(NetClientServiceManager sender)
        {
            // A disconnect stops and drops the fight; unlike a quit notification, neither
            // OnBeforeNotifyQuitFight nor OnAfterNotifyQuitFight fires.
            Controller = null;
        }

        /// <summary>
        /// 处理开始战斗的响应
        /// </summary>
        private void HandleStartFightRspMsg(INetClientService service, NetPackage package)
        {
            // The start response creates no controller; a fight begins only when
            // NotifyStartFightMsg arrives.
            var response = package.GetMessage<StartFightRspMsg>();
            // Listeners get the server's error code and map name, whether or not the request
            // succeeded.
            OnStartFight?.Invoke(this, response.ErrorCode, response.MapName);
        }

        /// <summary>
        /// 处理开始新手战斗的响应
        /// </summary>
        private void HandleStartGuideFightRspMsg(INetClientService service, NetPackage package)
        {
            var response = package.GetMessage<StartGuideFightRspMsg>();
            // Like the normal start response, this only reports the result; the controller is
            // created by the later start notification.
            OnStartGuideFight?.Invoke(this, response.ErrorCode, response.MapName);
        }

        /// <summary>
        /// 处理开始战斗通知
        /// </summary>
        private void HandleNotifyStartFightMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyStartFightMsg>();
            var map = MapManager.Instance.GetMapByName(msg.MapName);

            // The controller is built and started before OnNotifyStartFight, so listeners can read
            // the new Controller from inside the callback.
            DoStartFight(msg.MapName);

            OnNotifyStartFight?.Invoke(this);
        }

        /// <summary>
        /// 处理退出战斗通知
        /// </summary>
        private void HandleNotifyQuitFightMsg(INetClientService service, NetPackage package)
        {
            // Listeners run while the fight's controller is still set and running.
            OnBeforeNotifyQuitFight?.Invoke(this);

            // Stops the active controller and clears it.
            Controller = null;

            // By now Controller is null, so listeners see the fight fully torn down.
            OnAfterNotifyQuitFight?.Invoke(this);
        }

        /// <summary>
        /// 处理返回战斗的响应
        /// </summary>
        private void HandleReturnFightRspMsg(INetClientService service, NetPackage package)
        {
            // The response carries the map to rejoin, along with the error code.
            var response = package.GetMessage<ReturnFightRspMsg>();

            // A failed return leaves any existing controller untouched.
            if (response.ErrorCode == ErrorCode.Success)
            {
                // Rejoining reuses the same controller setup as a fresh start-fight notification.
                DoStartFight(response.MapName);
            }

            // Fires on both success and failure; on success, Controller is already the newly
            // started one.
            OnReturnFight?.Invoke(this, response.ErrorCode);
        }

        /// <summary>
        /// 处理趣味模式战斗结算通知
        /// </summary>
        private void HandleNotifyFunModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFunModeSettleMsg>();
            // Fun, Competition and Room settlements all arrive on this one callback as
            // INotifyFightSettleMsg, so a listener that needs mode-specific data must check the
            // concrete type.
            OnNotifyPVPFightSettleMsg?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理竞技模式战斗结算通知
        /// </summary>
        private void HandleNotifyCompetitionModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyCompetitionModeSettleMsg>();
            // Competition settlements share the PVP callback with Fun and Room.
            OnNotifyPVPFightSettleMsg?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理房间模式战斗结算通知
        /// </summary>
        private void HandleNotifyRoomModeSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRoomModeSettleMsg>();
            // Room settlements share the PVP callback too.
            OnNotifyPVPFightSettleMsg?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理PVE模式战斗结算通知
        /// </summary>
        private void HandleNotifyPVESettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyPVEModeSettleMsg>();
            // None of the settlement handlers touch Controller; the fight ends only on a quit
            // notification, a disconnect or Stop.
            OnNotifyPVEFightSettleMsg?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理竞技场模式战斗结算通知
        /// </summary>
        private void HandleNotifyContestSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestSettleMsg>();
            // Contest settlements go to their own callback with the concrete message type, not to
            // OnNotifyPVPFightSettleMsg.
            OnNotifyContestFightSettleMsg?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理生存模式战斗结算通知
        /// </summary>
        private void HandleNotifyLastStandSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLastStandSettleMsg>();
            // Last-stand settlements have their own callback, matching their separate controller.
            OnNotifyLastStandFightSettle?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理新手战斗结算通知
        /// </summary>
        private void HandleNotifyGuideFightSettleMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyGuideFightSettleMsg>();
            // Guide fight settlements have their own callback, separate from the PVP ones.
            OnNotifyGuideFightSettle?.Invoke(this, msg);
        }

        /// <summary>
        /// 处理战斗奖励下发通知
        /// </summary>        
        private void HandleNotifyFightAwardCompletedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFightAwardCompletedMsg>();
            // The name is resolved to a Map here, so listeners receive the map object rather than
            // its name.
            var map = MapManager.Instance.GetMapByName(msg.MapName);

            OnNotifyFightAwardCompleted?.Invoke(this, map);
        }
        
        /// <summary>
        /// PVE购买复活响应
        /// </summary>
        private void HandlePVEBuyRebornRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<PVEBuyRebornRspMsg>();
            // This one is a C# event, so outside code can only subscribe and unsubscribe; it
            // cannot raise or overwrite it.
            OnPVEBuyRebornRsp?.Invoke(this, msg);
        }

        #endregion
    }
}
