/*
 * Handles daily sign-in awards for the current server month and accumulated sign-in awards. Start
 * loads both award tables from config and registers the response handlers; GetAward and
 * GetAccAward read those tables, so they need Start first. TakeAward and TakeAccAward only send
 * requests, and each response handler looks the award up locally by the day or index echoed back
 * before raising its callback.
 */
using System;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class SignedinManager : Singleton<SignedinManager>
    {
        /// <summary>
        /// Number of days in the server's current month, e.g. 29 for February of a leap year or 30
        /// for April.
        /// </summary>
        public int MaxDays
        {
            get
            {
                var now = ServerTimestamp.Instance.NowDateTime;
                return DateTime.DaysInMonth(now.Year, now.Month);
            }
        }
        public int Today => ServerTimestamp.Instance.NowDateTime.Day;
        public int Month => ServerTimestamp.Instance.NowDateTime.Month;

        public Action<SignedinManager, int, SignedinAward> OnTakeAward { get; set; }
        public Action<SignedinManager, int, AccSignedinAward> OnTakeAccAward { get; set; }

        public void Start()
        {
            _awards = ConfigManager.Instance.Get<SignedinAward[][]>("SignedinAwards.json");
            _accAwards = ConfigManager.Instance.Get<AccSignedinAward[]>("AccSignedinAwards.json");

            NetClientServiceManager.Instance.RegisterHandler<TakeSignedinAwardRspMsg>(HandleTakeSignedinAwardRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeAccSignedinAwardRspMsg>(HandleTakeAccSignedinAwardRspMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<TakeSignedinAwardRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeAccSignedinAwardRspMsg>();
        }

        public int TakeAward(int day)
        {
            var msg = new TakeSignedinAwardReqMsg
            {
                Day = day,
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        /// <summary>
        /// Uses the server's day of month, so the day requested follows server time, not the device
        /// clock.
        /// </summary>
        public int TakeAward()
        {
            return TakeAward(Today);
        }

        public int TakeAccAward(int index)
        {
            var msg = new TakeAccSignedinAwardReqMsg
            {
                Index = index,
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        public SignedinAward GetAward(int day)
        {
            SignedinAward result = null;

            // Day must lie in 1..MaxDays for the current server month; e.g. day 31 in April gives
            // null.
            if (day >= 1 && day <= MaxDays)
            {
                var now = ServerTimestamp.Instance.NowDateTime;
                // Rows are picked by month (January is row 0) and columns by day minus one; a row
                // shorter than the month also yields null for the missing days.
                var awards = _awards[now.Month - 1];
                var index = day - 1;
                if (index < awards.Length)
                    return awards[index];
            }
 
            return result;
        }

        public AccSignedinAward GetAccAward(int index)
        {
            // Out-of-range indices, including negatives, return null rather than throwing.
            if (index >= 0 && index < _accAwards.Length)
                return _accAwards[index];
            return null;
        }

        private void HandleTakeSignedinAwardRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeSignedinAwardRspMsg>();
            // The award is resolved against the server month at handling time and may be null when
            // the day is out of range; the callback still fires with the error code.
            var award = GetAward(msg.Day);
            OnTakeAward?.Invoke(this, msg.ErrorCode, award);
        }

        private void HandleTakeAccSignedinAwardRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeAccSignedinAwardRspMsg>();
            var award = GetAccAward(msg.Index);
            OnTakeAccAward?.Invoke(this, msg.ErrorCode, award);
        }

        private SignedinAward[][] _awards;
        private AccSignedinAward[] _accAwards;
    }
}
