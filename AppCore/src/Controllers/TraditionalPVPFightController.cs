/*
 * PvP fight controller that, between DoStart and DoStop, handles restore-sync messages from the
 * server connection and settle notifications from FightManager, removing both before base.DoStop
 * runs. A settle notification records the latest message and marks this client's battle complete
 * when it targets user 0 or the local user. It also reports each targeted player's completion
 * once.
 */
using Common;
using Models;
using Models.Msgs;
using Models.Interface;
using Network;

namespace AppCore.Controllers
{
    public class TraditionalPVPFightController : PvpFightController,
        IAllowSpectatorsPvpFightController
    {
        /// <summary>
        /// 已完成战斗
        /// </summary>
        public bool CompletedBattle { get; private set; }
        public INotifyFightSettleMsg LatestFightSettleMsg { get; private set; }

        public TraditionalPVPFightController(Map map) : base(map)
        {
        }

        protected override void DoStart()
        {
            base.DoStart();

            NetClientServiceManager.Instance.RegisterHandler<PVPRestoreSyncDataMsg>(HandleRestoreSyncDataMsg);

            FightManager.Instance.OnNotifyPVPFightSettleMsg += OnNotifyPVPFightSettleMsg;
        }

        protected override void DoStop()
        {
            FightManager.Instance.OnNotifyPVPFightSettleMsg -= OnNotifyPVPFightSettleMsg;

            NetClientServiceManager.Instance.UnregisterHandler<PVPRestoreSyncDataMsg>();

            base.DoStop();
        }

        protected override void DoStateChangedMsg(int oldStateId, in NotifyStateChangedMsg msg)
        {
            RemainingTime = msg.RemainingTime;

            // Outside props mode, leaving state 2 re-reports the local grid's destroyable cell
            // count.
            if (!Map.IsPropsMode && oldStateId == 2)
            {
                OnDestroyableCellCountChanged(MyLineGrid, MyLineGrid.DestroyableCellsCount);
            }
        }

        private void HandleRestoreSyncDataMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<PVPRestoreSyncDataMsg>();
            DoRestoreSyncData(msg.Data);
        }

        private void OnNotifyPVPFightSettleMsg(FightManager fightManager, INotifyFightSettleMsg msg)
        {
            LatestFightSettleMsg = msg;

            // Target 0 marks completion but is never added to CompletedBattlePlayers.
            if (msg.TargetUserId == 0 || msg.TargetUserId == MyContext.UserId)
            {
                CompletedBattle = true;
            }

            // A player already in CompletedBattlePlayers is skipped, so DoPlayerCompleteBattle
            // runs once per player even if settle messages repeat.
            if (CompletedBattlePlayers.Exists(a => a.UserId == msg.TargetUserId))
            {
                return;
            }

            if (msg.TargetUserId != 0 && Contexts.TryGetValue(msg.TargetUserId, out var fightContext))
            {
                CompletedBattlePlayers.Add(fightContext);

                DoPlayerCompleteBattle(fightContext);
            }
        }
    }
}
