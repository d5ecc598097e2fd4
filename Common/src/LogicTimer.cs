/*
 * Implements a pooled interval timer driven by the logic clock and scheduled through a
 * LogicTimerManager priority queue. Turning Active on stamps BeginTime and EndTime from
 * LogicTime.Now and enqueues the timer; turning it off marks InactivedTick and dequeues it. The
 * manager calls DoTick when EndTime is reached, which restarts the period and invokes OnTick. The
 * manager then re-enqueues the timer unless it was stopped during the tick.
 */
using System;

namespace Common
{
    [Poolable]
    public class LogicTimer : ITimer, IDisposable
    {
        private LogicTimerManager _manager;
        private bool _active;

        public string Name { get; private set; }

        public bool Active
        {
            get => _active;
            set
            {
                // Assigning the current value again does nothing, so starting a running timer does
                // not reset its period.
                if (_active != value)
                {
                    _active = value;
                    if (_active)
                    {
                        // Activation requires a positive Interval.
                        if (Interval <= 0)
                            throw new InvalidOperationException("Logic timer's interval is invalid.");

                        BeginTime = LogicTime.Now;
                        EndTime = BeginTime + Interval;

                        _manager.AddActivedTimer(this);

                        // The immediate tick runs after enqueueing and does not move EndTime. With
                        // Interval 100 started at time 0, OnTick fires at 0 and next at 100.
                        if (Immediately)
                        {
                            DoTick(false);
                        }
                    }
                    else
                    {
                        // Tells the manager's Update that the timer was stopped or restarted
                        // during its own tick, so it must not be enqueued a second time.
                        InactivedTick = true;
                        _manager.RemoveActivedTimer(this);
                    }
                }
            }
        }

        public long Interval { get; set; }
        public long BeginTime { get; private set; }
        public long EndTime { get; private set; }

        /// <summary>
        /// With Interval 100 started at 330 and Now at 396, ElapsedTime is 66 and RemainingTime is
        /// 34; both are 0 while the timer is inactive.
        /// </summary>
        public long ElapsedTime
        {
            get
            {
                if (Active)
                {
                    var now = LogicTime.Now;
                    if (now > BeginTime)
                        return now - BeginTime;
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
                    var now = LogicTime.Now;
                    if (EndTime > now)
                        return EndTime - now;
                }
                return 0;
            }
        }

        public bool Immediately { get; set; }
        internal bool InactivedTick { get; set; }

        public Action<ITimer> OnTick { get; set; }

        /// <summary>
        /// Receives the pool's arguments and resets every setting, so a rented timer starts
        /// inactive with no interval or callback.
        /// </summary>
        [PoolableInit]
        public void DoInit(LogicTimerManager manager, string name)
        {
            _manager = manager;
            Name = name;
            Active = false;
            Immediately = false;
            Interval = 0;
            InactivedTick = false;
            OnTick = null;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            // Deactivating removes the timer from the manager's queue before it goes back to the
            // pool.
            Active = false;
            OnTick = null;
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }

        /// <summary>
        /// Setting Active to false and then true forces a new BeginTime and EndTime even if the
        /// timer was already running.
        /// </summary>
        public void Restart()
        {
            Active = false;
            Active = true;
        }

        public void Restart(long interval)
        {
            // The interval changes while the timer is inactive, so the new EndTime is computed
            // from it.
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

        public void Dispose()
        {
        }

        internal void DoTick(bool evaluateTime)
        {
            // When the manager calls this, the period restarts at the current time before OnTick
            // runs, so OnTick sees fresh BeginTime and EndTime values.
            if (evaluateTime)
            {
                BeginTime = LogicTime.Now;
                EndTime = BeginTime + Interval;
            }

            // A timer that was stopped before its tick does not invoke OnTick.
            if (Active && OnTick != null)
            {
                OnTick(this);
            }
        }
    }
}
