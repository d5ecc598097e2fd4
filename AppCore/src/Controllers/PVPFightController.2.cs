/*
 * Extends the shared fight controller with two network messages, whose handlers are registered
 * only between DoStart and DoStop. A restore-sync message hands its payload to the base restore
 * logic. A NotifyStalemateChongLieMsg sets _systemAutoChongLie, gives each context of the named
 * union a silence deadline, raises OnSystemChongLieGrid, and refreshes the local grid's
 * destroyable count when that union is the player's own. Once the flag is set, a detected
 * stalemate raises OnNotifyNoAnyCellCanConnect, which props mode raises regardless.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Models.Interface;
using Network;
using UnityEngine;

namespace AppCore.Controllers
{
	public class PVPFightController : BaseFightController, IPVPFightController
	{
		public override event Action<IFightController> OnNotifyNoAnyCellCanConnect;
		public event Action<int, double> OnSystemChongLieGrid;

		public PVPFightController(Map map) : base(map)
		{
		}

		protected override void DoStart()
		{
			base.DoStart();
			// The handlers are added after base setup, and DoStop removes them before base
			// teardown, mirroring this order.
			NetClientServiceManager.Instance.RegisterHandler<PVPRestoreSyncDataMsg>(HandleRestoreSyncDataMsg);
			NetClientServiceManager.Instance.RegisterHandler<NotifyStalemateChongLieMsg>(HandleNotifyStalemateChongLieMsg);
		}

		protected override void DoStop()
		{
			NetClientServiceManager.Instance.UnregisterHandler<NotifyStalemateChongLieMsg>();
			NetClientServiceManager.Instance.UnregisterHandler<PVPRestoreSyncDataMsg>();
			base.DoStop();
		}
		
		protected override void DoStateChangedMsg(int oldStateId, in NotifyStateChangedMsg msg)
		{
			this.RemainingTime = msg.RemainingTime;
			// Outside props mode, leaving state 2 re-reports the local grid's destroyable cell
			// count.
			if (!Map.IsPropsMode && oldStateId == 2)
			{
				OnDestroyableCellCountChanged(this.MyLineGrid, this.MyLineGrid.DestroyableCellsCount);
			}
		}
		protected override void DoDetectedMyGridIsStalemate()
		{
			if (Map.IsPropsMode)
			{
				OnNotifyNoAnyCellCanConnect?.Invoke(this);
				return;
			}
			if (_systemAutoChongLie)
			{
				OnNotifyNoAnyCellCanConnect?.Invoke(this);
			}
		}
		
		

		private void HandleRestoreSyncDataMsg(INetClientService service, NetPackage package)
		{
			var msg = package.GetMessage<PVPRestoreSyncDataMsg>();
			DoRestoreSyncData(msg.Data);
		}
		private void HandleNotifyStalemateChongLieMsg(INetClientService service, NetPackage package)
		{
			_systemAutoChongLie = true;
			var msg = package.GetMessage<NotifyStalemateChongLieMsg>();
			int union = msg.Union;
			// The deadline uses the local clock at arrival, so a 3000 ms duration ends silence
			// three seconds after receipt.
			DateTime silence = DateTime.Now.AddMilliseconds(msg.ChongLieJinShouDurationMs);
			foreach (KeyValuePair<int, IFightContext>pair in this.Contexts)
			{
				var context = pair.Value;

				if (context.Union == union)
				{
					context.SilenceDeadline = silence;
				}
			}
			OnSystemChongLieGrid?.Invoke(union, msg.ChongLieJinShouDurationMs);
			if (union == this.MyContext.Union)
			{
				OnDestroyableCellCountChanged(this.MyLineGrid, this.MyLineGrid.DestroyableCellsCount);
			}
		}
	}
}
