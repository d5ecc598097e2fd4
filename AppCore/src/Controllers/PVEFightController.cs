/*
 * Drives a PVE fight on top of the shared fight controller base by turning four server messages
 * into state changes and events. While the fight is started, it listens for restore-sync data,
 * stalemate notices, bomb-use responses and score-bomb notices. Restore-sync data sets the battle
 * time limit and then goes to the base restore. A stalemate notice sets the shared
 * _systemAutoChongLie flag, which later gates the no-cell-can-connect event. Bomb use is a
 * fire-and-forget request whose outcome arrives separately as OnUseBombRsp. DoStart must run
 * before any of these messages are handled, and DoStop removes the registrations.
 */
using Models;
using Models.Interface;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore.Controllers
{
    public class PVEFightController : BaseFightController
    {
        #region Properties
        /// <summary>
        /// Written only from restore-sync data, so it stays 0 until such a message has been
        /// handled.
        /// </summary>
        public long BattleDurationLimit { get; private set; }
        #endregion
        #region Events
        public override event Action<IFightController> OnNotifyNoAnyCellCanConnect;
        /// <summary>
        /// Arguments are the controller, the server error code, the target cell id and the ids of
        /// the cells the bomb destroyed.
        /// </summary>
        public event Action<IFightController, int, long, List<long>> OnUseBombRsp;
        public event Action<IFightController, LinePoint> OnNotifyGetScoreBomb;
        #endregion

        #region System Functions
        public PVEFightController(Map map) : base(map)
        {
        }
        #endregion

        #region Override Functions
        /// <summary>
        /// The base starts first, then the PVE handlers are registered on the shared network
        /// manager.
        /// </summary>
        protected override void DoStart()
        {
            base.DoStart();

            NetClientServiceManager.Instance.RegisterHandler<PVERestoreSyncDataMsg>(HandleRestoreSyncDataMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyStalemateChongLieMsg>(HandleNotifyStalemateChongLieMsg);
            NetClientServiceManager.Instance.RegisterHandler<PVEUseBombRspMsg>(HandlePVEUseBombRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyGetScoreBombMsg>(HandleNotifyGetScoreBombMsg);
        }
        /// <summary>
        /// Handlers are removed before the base stops, in the reverse order of DoStart.
        /// </summary>
        protected override void DoStop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<PVERestoreSyncDataMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyStalemateChongLieMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<PVEUseBombRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyGetScoreBombMsg>();

            base.DoStop();
        }
        #endregion

        #region Action Functions
        /// <summary>
        /// The return value tells only whether the request left the client; hit or miss and the
        /// destroyed cells come back later through OnUseBombRsp.
        /// </summary>
        public int UseBomb(long targetCellId)
        {
            var request = new PVEUseBombReqMsg { TargetCellId = targetCellId };
            if(!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        #endregion

        #region Override Functions
        protected override void DoStateChangedMsg(int oldStateId, in NotifyStateChangedMsg msg)
        {
            // In the battle-end state the remaining time is forced to 0 whatever the message
            // carries; in any other state the server's value is taken as is.
            RemainingTime = (StateId == PVEFightStateId.BattleendState) ? 0 : msg.RemainingTime;

            // Leaving the ChuZhi state re-announces my grid's current destroyable cell count.
            if (oldStateId == PVEFightStateId.ChuZhiState)
            {
                OnDestroyableCellCountChanged(MyLineGrid, MyLineGrid.DestroyableCellsCount);
            }
        }
        /// <summary>
        /// A detected stalemate stays silent until a stalemate notice has set _systemAutoChongLie;
        /// after that, every detection raises the event.
        /// </summary>
        protected override void DoDetectedMyGridIsStalemate()
        {
            if (_systemAutoChongLie)
            {
                OnNotifyNoAnyCellCanConnect?.Invoke(this);
            }
        }
        #endregion

        #region Event Handlers
        private void HandleRestoreSyncDataMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<PVERestoreSyncDataMsg>();

            // Stored before DoRestoreSyncData, so anything the restore triggers already sees the
            // new limit.
            BattleDurationLimit = msg.Data.BattleDurationLimit;

            DoRestoreSyncData(msg.Data);
        }
        private void HandleNotifyStalemateChongLieMsg(INetClientService service, NetPackage package)
        {
            // Set for a notice about any union, before the union check, so later stalemate
            // detections on my grid raise the event even if the notice concerned another union.
            _systemAutoChongLie = true;

            var msg = package.GetMessage<NotifyStalemateChongLieMsg>();
            // Only a notice for my own union refreshes the destroyable cell count.
            if (msg.Union == MyContext.Union)
            {
                OnDestroyableCellCountChanged(MyLineGrid, MyLineGrid.DestroyableCellsCount);
            }
        }
        private void HandlePVEUseBombRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<PVEUseBombRspMsg>();
            OnUseBombRsp?.Invoke(this, msg.ErrorCode, msg.TargetCellId, msg.DestroyedCellsId);
        }

        private void HandleNotifyGetScoreBombMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyGetScoreBombMsg>();
            OnNotifyGetScoreBomb?.Invoke(this, msg.GetAtPosition);
        }
        #endregion
    }
}
