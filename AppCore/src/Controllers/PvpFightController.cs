/*
 * Abstract base for PVP fights that adds server-driven stalemate handling to the shared fight
 * base. A stalemate notice for a union sets _systemAutoChongLie and gives every context of that
 * union the same silence deadline of now plus the notified duration. It then raises
 * OnSystemChongLieGrid and refreshes my destroyable cell count when the union is mine. A stalemate
 * detected on my grid raises the no-connect event straight away in props mode, and otherwise only
 * once the flag is set.
 */
using Models;
using Models.Interface;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore.Controllers
{
    public abstract class PvpFightController : BaseFightController, IPVPFightController
    {
        #region Events
        public override event Action<IFightController> OnNotifyNoAnyCellCanConnect;

        /// <summary>
        /// Arguments are the affected union and the silence duration in milliseconds.
        /// </summary>
        public event Action<int, double> OnSystemChongLieGrid;
        #endregion

        #region System Functions
        protected PvpFightController(Map map) : base(map)
        {
        }
        #endregion

        #region Override Functions
        protected override void DoStart()
        {
            base.DoStart();

            NetClientServiceManager.Instance.RegisterHandler<NotifyStalemateChongLieMsg>(HandleNotifyStalemateChongLieMsg);
        }
        protected override void DoStop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<NotifyStalemateChongLieMsg>();

            base.DoStop();
        }
        protected override void DoDetectedMyGridIsStalemate()
        {
            // In props mode every detected stalemate raises the event, whether or not the flag is
            // set.
            if (Map.IsPropsMode)
            {
                OnNotifyNoAnyCellCanConnect?.Invoke(this);
            }
            else
            {
                if (_systemAutoChongLie)
                {
                    OnNotifyNoAnyCellCanConnect?.Invoke(this);
                }
            }
        }
        #endregion
        #region Event Handlers
        private void HandleNotifyStalemateChongLieMsg(INetClientService service, NetPackage package)
        {
            _systemAutoChongLie = true;

            var msg = package.GetMessage<NotifyStalemateChongLieMsg>();

            int union = msg.Union;

            // The deadline is computed once from the local clock so that all matching contexts
            // share it; a duration of 3000 ms received at local time T gives T plus 3 seconds.
            var deadline = DateTime.Now.AddMilliseconds(msg.ChongLieJinShouDurationMs);

            // Walks every context in the fight and marks only those whose union matches the
            // notice.
            foreach (KeyValuePair<int, IFightContext> kvp in Contexts)
            {
                IFightContext context = kvp.Value;

                if (context.Union == union)
                {
                    context.SilenceDeadline = deadline;
                }
            }

            OnSystemChongLieGrid?.Invoke(union, msg.ChongLieJinShouDurationMs);

            // The count refresh is limited to my own union, while the silence and the event above
            // apply to whichever union was named.
            if (union == MyContext.Union)
            {
                OnDestroyableCellCountChanged(MyLineGrid, MyLineGrid.DestroyableCellsCount);
            }
        }
        #endregion
    }
}
