/*
 * Runs the Last Stand PVP mode on the client. It keeps each player's line grid ranked by danger
 * and copies server notices about hunting, attack modes, targets, eliminations, attacks and spawn
 * intervals into the per-player fight contexts. DoStart rents the ranked list and registers the
 * handlers, DoReady fills the list once contexts and line grids exist, and DoStop unregisters the
 * handlers and returns the list to its pool. Most handlers update the matching
 * LastStandModeFightContext and raise an event. ChangedAttackMode only asks the server; the local
 * mode changes when the notice comes back.
 */
using AppCore.Utility;
using Common;
using Models;
using Models.Interface;
using Network;
using Models.Msgs;
using System;
using System.Collections.Generic;

namespace AppCore.Controllers
{
    /// <summary>
    /// 最后的战场战斗控制器
    /// </summary>
    public class LastStandFightController : PvpFightController
    {
        /// <summary>
        /// Pairs one player's fight context with its line grid so grids can be ranked by their
        /// share of destroyable cells.
        /// </summary>
        public class LineGridContext
        {
            /// <summary>
            /// Share of destroyable cells in the grid; for example, 30 of 120 gives 0.25. The float
            /// cast makes the division fractional, so a GridSize of 0 yields infinity or NaN rather
            /// than an exception.
            /// </summary>
            public float DangerDegree => (float)LineGrid.DestroyableCellsCount / LineGrid.GridSize;

            public ILineGrid LineGrid { get; private set; }

            public IFightContext FightContext { get; private set; }

            public LineGridContext(ILineGrid lineGrid,IFightContext fightContext)
            {
                this.LineGrid = lineGrid;
                this.FightContext = fightContext;
            }
        }

        /// <summary>
        /// 开启狩猎通知事件
        /// </summary>
        public event Action<LastStandFightController> OnNotifyHuntEnabled;

        /// <summary>
        /// 改变攻击模式响应事件
        /// </summary>
        public event Action<LastStandFightController, int, LastStandAttackMode> OnChangedAttackModeRsp;

        /// <summary>
        /// 攻击模式改变通知
        /// </summary>
        public event Action<LastStandFightController, LastStandAttackMode> OnNotifyAttackModeChanged;

        /// <summary>
        /// 攻击目标改变通知
        /// </summary>
        public event Action<LastStandFightController, int, List<int>,List<int>> OnNotifyAttackTargetsChanged;

        /// <summary>
        /// 玩家出局通知
        /// </summary>
        public event Action<LastStandFightController,LastStandModeFightContext,List<int>> OnNotifyPlayerOut;

        /// <summary>
        /// 发起攻击通知
        /// </summary>
        public event Action<LastStandFightController, int, List<int>> OnNotifyLastStandLaunchAttack;

        /// <summary>
        /// 印记记录
        /// </summary>
        public event Action<LastStandFightController,List<LineGridContext>> NotifyLastDangerDegreeChanged;

        /// <summary>
        /// 生成间隔改变通知
        /// </summary>
        public event Action<LastStandFightController,long, long> NotifyLastStandSpawnerIntervalChanged;

        /// <summary>
        /// Line gird context list 
        /// 危险度倒叙排序
        /// </summary>
        public List<LineGridContext> DangerDegreeList { get; private set;}

        public LastStandFightController(Map map)
            :base(map)
        {

        }

        protected override void DoStart()
        {
            base.DoStart();
            // Rented here and returned in DoStop, so DangerDegreeList is only valid between start
            // and stop.
            DangerDegreeList = ListPool<LineGridContext>.Instance.Rent();
            NetClientServiceManager.Instance.RegisterHandler<LastStandModeRestoreSyncDataMsg>(HandleRestoreSyncDataMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyEnableHuntMsg>(HandleNotifyEnableHuntMsg);
            NetClientServiceManager.Instance.RegisterHandler<LastStandChangeAttackModeRspMsg>(HandleLastStandChangeAttackModeRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyLastStandAttackModeChangedMsg>(HandleNotifyLastStandChangeAttackModeChangedMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyLastStandAttackTargetsChangedMsg>(HandleNotifyLastStandAttackTargetsChangedMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyPlayerOutMsg>(HandleNotifyPlayerOutMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyLastStandLaunchAttackMsg>(HandleNotifyLastStandLaunchAttackMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyLastStandSpawnerIntervalChangedMsg>(HandleNotifyLastStandSpawnerIntervalChangedMsg);
        }

        protected override void DoStop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<LastStandModeRestoreSyncDataMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyEnableHuntMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LastStandChangeAttackModeRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLastStandAttackModeChangedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLastStandAttackTargetsChangedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyPlayerOutMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLastStandLaunchAttackMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLastStandSpawnerIntervalChangedMsg>();
            // The list goes back to the pool here, so callers must not keep DangerDegreeList after
            // stop.
            ListPool<LineGridContext>.Instance.Return(DangerDegreeList);
            base.DoStop();
        }

        protected override void DoReady()
        {
            base.DoReady();

            // Each context is paired with the first line grid whose key equals its Union; a
            // context with no matching grid gets no entry.
            foreach(var kv in Contexts)
            {
                (var key,var context) = kv;
                foreach(var item in LineGrids)
                {
                    (var lkey,var lineGrid) = item;
                    if (context.Union == lkey)
                    {
                        var lineGridContext = new LineGridContext(lineGrid, context);
                        DangerDegreeList.Add(lineGridContext);
                        break;
                    }
                }
            }

            // Sorted once here so the list is already ranked before any cell count change arrives.
            RefreshDangerDegreeList();
        }

        private void RefreshDangerDegreeList()
        {
            // Orders by descending danger, so 0.5 comes before 0.25. It never returns 0, so grids
            // with equal degree end up in no fixed order.
            int sortDangerDegreeMethod(LineGridContext a,LineGridContext b)
            {
                if(a.DangerDegree > b.DangerDegree)
                {
                    return -1;
                }
                return 1;
            }
            DangerDegreeList.Sort(sortDangerDegreeMethod);
        }

        protected override void DoOnDestroyableCellCountChanged(ILineGrid lineGrid, int count)
        {
            base.DoOnDestroyableCellCountChanged(lineGrid, count);
            // Every cell count change re-sorts and publishes the same list instance, so
            // subscribers see the live, pooled list.
            RefreshDangerDegreeList();
            NotifyLastDangerDegreeChanged?.Invoke(this, DangerDegreeList);
        }

        /// <summary>
        /// 改变攻击模式
        /// </summary>
        /// <param name="attackMode"></param>
        /// <returns></returns>
        public int ChangedAttackMode(LastStandAttackMode attackMode)
        {
            // Asking for the current mode sends nothing and returns 0; the local AttackMode is not
            // changed here but by the attack-mode notice.
            if(attackMode != ((LastStandModeFightContext)MyContext).AttackMode)
            {
                var msg = new LastStandChangeAttackModeReqMsg()
                {
                    AttackMode = attackMode
                };
                if (!NetClientServiceManager.Instance.Send(ref msg))
                    return ErrorCode.NotConnected;

            }
            return 0;
        }

        /// <summary>
        /// 状态改变消息处理
        /// </summary>
        /// <param name="oldStateId"></param>
        /// <param name="msg"></param>
        protected override void DoStateChangedMsg(int oldStateId, in NotifyStateChangedMsg msg)
        {
            // Only the remaining time is taken from the state notice; the base implementation is
            // not called.
            RemainingTime = msg.RemainingTime;
        }

        /// <summary>
        /// 处理重连以及观战同步玩家数据消息
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleRestoreSyncDataMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LastStandModeRestoreSyncDataMsg>();
            // Restore data for reconnects and spectating is handed to the inherited
            // DoRestoreSyncData.
            DoRestoreSyncData(msg.Data);
        }

        /// <summary>
        /// 处理广播开启狩猎
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyEnableHuntMsg(INetClientService service, NetPackage package)
        {
            ((LastStandModeFightContext)MyContext).HuntEnabled = true;
            // The message is not read; hunting is switched on only in MyContext before the event
            // fires.
            OnNotifyHuntEnabled?.Invoke(this);
        }

        /// <summary>
        /// 处理攻击模式改变Rsp
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleLastStandChangeAttackModeRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LastStandChangeAttackModeRspMsg>();
            OnChangedAttackModeRsp?.Invoke(this, msg.ErrorCode, msg.AttackMode);
        }

        /// <summary>
        /// 处理攻击模式改变通知
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyLastStandChangeAttackModeChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLastStandAttackModeChangedMsg>();
            // Unknown users are skipped, but the event still fires with the new mode and without
            // the user id.
            if (Contexts.TryGetValue(msg.UserId, out var context))
            {
                ((LastStandModeFightContext)context).AttackMode = msg.AttackMode;
            }
            OnNotifyAttackModeChanged?.Invoke(this, msg.AttackMode);
        }

        /// <summary>
        /// 处理攻击目标改变通知
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyLastStandAttackTargetsChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLastStandAttackTargetsChangedMsg>();
            if (Contexts.TryGetValue(msg.UserId, out var context))
            {
                var lastStandCtx = (LastStandModeFightContext)context;
                // The old targets are copied into a pooled list before the context's list is
                // refilled in place, so handlers get both the old and the new lists.
                var oldTargets = ListPool<int>.Instance.Rent();
                oldTargets.AddRange(lastStandCtx.AttackTargetsUnion);
                lastStandCtx.AttackTargetsUnion.Clear();
                lastStandCtx.AttackTargetsUnion.AddRange(msg.AttackTargetUnions);
                try
                {
                    OnNotifyAttackTargetsChanged?.Invoke(this, msg.UserId, oldTargets, msg.AttackTargetUnions);
                }
                finally
                {
                    // The copy returns to the pool after the event, so subscribers must not keep
                    // oldTargets; the new list passed on is the message's own list.
                    ListPool<int>.Instance.Return(oldTargets);
                }
            }
        }

        /// <summary>
        /// 处理玩家出局通知消息
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleNotifyPlayerOutMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyPlayerOutMsg>();
            // A user missing from Contexts is ignored, and no event is raised.
            if (Contexts.TryGetValue(msg.UserId, out var context))
            {
                var lastStandCtx = (LastStandModeFightContext)context;
                lastStandCtx.Out = true;
                foreach (var attacker in msg.Attackers)
                {
                    if (Contexts.TryGetValue(attacker, out var attakerContext))
                    {
                        var attakerLastStandCtx = (LastStandModeFightContext)attakerContext;
                        // Each attacker found in Contexts records the eliminated player's union
                        // only once, even if the notice repeats.
                        if (!attakerLastStandCtx.DefeatedUnionsId.Contains(context.Union))
                        {
                            attakerLastStandCtx.DefeatedUnionsId.Add(context.Union);
                        }
                    }
                }
                OnNotifyPlayerOut?.Invoke(this, lastStandCtx, msg.Attackers);
            }
        }

        private void HandleNotifyLastStandLaunchAttackMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLastStandLaunchAttackMsg>();
            // Forwarded as is; no context is updated for a launched attack.
            OnNotifyLastStandLaunchAttack?.Invoke(this, msg.UserId, msg.AttackTargetUnions);
        }

        private void HandleNotifyLastStandSpawnerIntervalChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyLastStandSpawnerIntervalChangedMsg>();
            // Old and new spawn intervals are passed through unchanged.
            NotifyLastStandSpawnerIntervalChanged?.Invoke(this, msg.OldInterval, msg.NewInterval);
        }
    }
}
