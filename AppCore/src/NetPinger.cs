/*
 * Measures the round trip to the server. After a successful login it sends a timestamped ping
 * request at once and then on every tick of a repeating timer. The response handler subtracts the
 * timestamp carried in the reply from the current time and raises OnTimeChanged. Start must run
 * before login so that the timer, the login and disconnect subscriptions and the reply handler
 * exist. A disconnect pauses the timer until the next successful login, and Stop undoes everything
 * Start set up.
 */
using System;
using Common;
using Models;
using Network;
using Models.Msgs;
using AppCore.Controllers;

namespace AppCore
{
    public class NetPinger : Singleton<NetPinger>
    {
        private ITimer _pingTimer;

        /// <summary>
        /// Interval given to the ping timer between automatic pings after login.
        /// </summary>
        private const int PingInterval = 3000;

        /// <summary>
        /// The latest round trip, as the difference of two UnixTimestamp.NowInMilliseconds
        /// readings, so it is in milliseconds; it is 0 until the first reply arrives.
        /// </summary>
        public long Time
        {
            get;
            private set;
        }

        public Action<NetPinger> OnTimeChanged
        {
            get;
            set;
        }

        public void Start()
        {
            _pingTimer = TimerFactory.Instance.Create(TimerType.Unity
                        , "NetPinger.PingTimer", false);

            _pingTimer.Interval = PingInterval;
            _pingTimer.OnTick += TimerTick;

            Singleton<AuthController>.Instance.OnLogin += AuthLogin;
            Singleton<NetClientServiceManager>.Instance.OnDisconnected += Disconnected;

            Singleton<NetClientServiceManager>.Instance.RegisterHandler<PingRspMsg>(HandlePingRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<PingRspMsg>();

            Singleton<AuthController>.Instance.OnLogin -= AuthLogin;
            Singleton<NetClientServiceManager>.Instance.OnDisconnected -= Disconnected;

            if (_pingTimer != null)
            {
                _pingTimer.OnTick -= TimerTick;
                _pingTimer.Destroy();
                _pingTimer = null;
            }
        }

        private void Ping()
        {
            PingReqMsg msg = new PingReqMsg();
            msg.Timestamp = UnixTimestamp.NowInMilliseconds;

            Singleton<NetClientServiceManager>.Instance.Send<PingReqMsg>(ref msg);
        }
        private void TimerTick(ITimer sender)
        {
            Ping();
        }

        private void AuthLogin(AuthController sender, int errorCode)
        {
            if (errorCode == ErrorCode.Success)
            {
                // The timer is switched on only here, so automatic pings start only after
                // authentication succeeds.
                _pingTimer.Active = true;

                // Pings immediately so Time gets a value without waiting for the first tick.
                Ping();
            }
        }

        private void Disconnected(NetClientServiceManager sender)
        {
            _pingTimer.Active = false;
        }

        private void HandlePingRspMsg(INetClientService service, NetPackage package)
        {
            PingRspMsg msg = package.GetMessage<PingRspMsg>();

            // Example: a request stamped 1000 whose reply is handled at 1045 gives Time 45; a
            // clock that stepped backwards would give a negative value, which the next lines clamp
            // to 0.
            Time = UnixTimestamp.NowInMilliseconds - msg.Timestamp;
            if (Time < 0)
            {
                Time = 0;
            }

            OnTimeChanged?.Invoke(this);
        }
    }
}
