/*
 * Pooled timer driven by a UnityTimerController coroutine and measured in milliseconds of Unity's
 * Time.time. Setting Active to true starts a coroutine that waits Interval and calls DoTick, whose
 * return value keeps the loop running; setting it to false stops the coroutine. Create rents an
 * instance with name and asyncTick, and Destroy returns it, which deactivates it through
 * DoDestroy. With asyncTick set, OnTick is posted to the MessageLooper instead of being called
 * from the coroutine.
 */
using Common;
using System;
using UnityEngine;

namespace AppCore.Common
{
    [Poolable]
    internal class UnityTimer : ITimer, IDisposable
    {
        private bool _asyncTick;
        private bool _active;
        private Coroutine _timer;

        public string Name { get; private set; }

        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (_active != value)
                {
                    _active = value;

                    if (_active)
                    {
                        if (_timer == null)
                        {
                            // The coroutine copies Interval at this point, so changing Interval
                            // while the timer is active has no effect until Restart.
                            _timer = UnityTimerController.Instance.CreateTimer(Interval, DoTick);
                            BeginTime = (long)(UnityEngine.Time.time * 1000);
                            EndTime = BeginTime + Interval;

                            // The immediate tick keeps the BeginTime just set. It runs after
                            // _timer is stored, so a handler that clears Active still stops the
                            // coroutine.
                            if (Immediately)
                            {
                                DoTick(false);
                            }
                        }
                    }
                    else
                    {
                        if (_timer != null)
                        {
                            UnityTimerController.Instance.DestroyTimer(_timer);
                            _timer = null;
                        }
                    }
                }
            }
        }

        public long Interval { get; set; }

        public long BeginTime { get; private set; }

        public long EndTime { get; private set; }

        /// <summary>
        /// Example: with Interval 1000 started at 5000 ms and read at 5300 ms, ElapsedTime is 300
        /// and RemainingTime is 700; both read 0 while the timer is inactive.
        /// </summary>
        public long ElapsedTime
        {
            get
            {
                if (Active)
                {
                    var time = (long)(UnityEngine.Time.time * 1000);

                    if (time > BeginTime)
                    {
                        return time - BeginTime;
                    }
                }

                return 0;
            }
        }

        public long RemainingTime
        {
            get
            {
                if (Active)
                {
                    var time = (long)(UnityEngine.Time.time * 1000);
                    if (EndTime > time)
                    {
                        return EndTime - time;
                    }
                }
                return 0;
            }
        }

        public bool Immediately { get; set; }

        public Action<ITimer> OnTick { get; set; }

        public static UnityTimer Create(string name, bool asyncTick)
        {
            return Singleton<ObjectPool>.Instance.Rent<UnityTimer, string, bool>(name, asyncTick);
        }

        [PoolableInit]
        public void DoInit(string name, bool asyncTick)
        {
            Name = name;
            _asyncTick = asyncTick;
            // Assigning false stops any coroutine still running from a previous use.
            Active = false;
            Immediately = false;
            Interval = 0;
            OnTick = null;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            Active = false;
            OnTick = null;
            Name = string.Empty;
            Interval = 0;
            _asyncTick = false;
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }

        public void Dispose()
        {

        }

        public void Restart()
        {
            // Toggling Active discards the running coroutine and starts a new one from the current
            // time and Interval.
            Active = false;
            Active = true;
        }

        public void Restart(long interval)
        {
            Active = false;
            Interval = interval;
            Active = true;
        }

        public void Start()
        {
            Active = true;
        }

        public void Stop()
        {
            Active = false;
        }

        private bool DoTick(bool evaluateTime)
        {
            if (Active)
            {
                if (evaluateTime)
                {
                    // Scheduled ticks restart the measured period, so ElapsedTime and
                    // RemainingTime count from this tick.
                    BeginTime = (long)(UnityEngine.Time.time * 1000);
                    EndTime = BeginTime + Interval;
                }

                if (_asyncTick)
                {
                    // Active is checked again when the posted call runs, since the timer may have
                    // been stopped in between.
                    Singleton<MessageLooper>.Instance.Post(() =>
                    {
                        if (Active)
                        {
                            OnTick?.Invoke(this);
                        }
                    });
                }
                else
                {
                    OnTick?.Invoke(this);
                }
            }

            // Returning Active ends the controller's wait loop once the timer is inactive.
            return Active;
        }
    }
}
