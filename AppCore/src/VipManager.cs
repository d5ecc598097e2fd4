/*
 * Requests the VIP daily and weekly awards and reports each server response through
 * OnTakeVipDailyAward or OnTakeVipWeeklyAward. Start registers both response handlers and Stop
 * removes them; the request messages are sent with no fields set here.
 */
using System;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class VipManager : Singleton<VipManager>
    {
        public Action<VipManager, int> OnTakeVipDailyAward { get; set; }
        public Action<VipManager, int> OnTakeVipWeeklyAward { get; set; }

        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<TakeVipDailyAwardRspMsg>(HandleTakeVipDailyAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeVipWeeklyAwardRspMsg>(HandleTakeVipWeeklyAwardRspMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<TakeVipDailyAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeVipWeeklyAwardRspMsg>();
        }

        /// <summary>
        /// Returns NotConnected only if Send fails; otherwise the real result arrives later as the
        /// error code passed to OnTakeVipDailyAward.
        /// </summary>
        public int TakeVipDailyAward()
        {
            var msg = new TakeVipDailyAwardReqMsg();

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        /// <summary>
        /// Same as the daily request; the outcome reaches OnTakeVipWeeklyAward.
        /// </summary>
        public int TakeVipWeeklyAward()
        {
            var msg = new TakeVipWeeklyAwardReqMsg();

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        private void HandleTakeVipDailyAwardRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeVipDailyAwardRspMsg>();
            // Only the error code is forwarded; no award details are read from the response here.
            OnTakeVipDailyAward?.Invoke(this, msg.ErrorCode);
        }

        private void HandleTakeVipWeeklyAwardRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeVipWeeklyAwardRspMsg>();
            OnTakeVipWeeklyAward?.Invoke(this, msg.ErrorCode);
        }
    }
}
