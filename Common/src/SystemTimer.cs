/*
 * Implements ITimer on a System.Timers.Timer, which raises Elapsed on a thread-pool thread.
 * Enabling the timer stamps BeginTime and EndTime in Unix milliseconds, and each Elapsed tick
 * stamps them again before OnTick runs. With asyncTick, OnTick runs directly on the timer thread;
 * otherwise it is posted to MessageLooper, and Active is checked when the post runs. Dispose drops
 * the inner timer and OnTick, after which Active reads false and the setters do nothing.
 */
using System;
using System.Timers;

namespace Common
{
    public class SystemTimer : ITimer
    {
        public string Name { get; }
        public bool Active
        {
            get => _timer != null && _timer.Enabled;
            set
            {
                if (_timer != null)
                {
                    // Setting true on a timer that is already enabled still re-stamps the times
                    // and can fire an immediate tick.
                    _timer.Enabled = value;
                    if (_timer.Enabled)
                    {
                        BeginTime = Now();
                        // Example: enabled at 1,000,000 ms with Interval 500, EndTime is
                        // 1,000,500.
                        EndTime = BeginTime + Interval;
                        if (Immediately)
                        {
                            // false because the times were just stamped above.
                            DoTick(false);
                        }
                    }
                }
            }
        }

        public long Interval
        {
            get => (long)(_timer?.Interval ?? 0);
            set
            {
                if (_timer != null)
                {
                    // System.Timers.Timer throws ArgumentException for an interval of zero or
                    // less.
                    _timer.Interval = value;
                }
            }
        }

        public long BeginTime { get; private set; }
        public long EndTime { get; private set; }
        
        public long ElapsedTime
        {
            get
            {
                if (Active)
                {
                    var now = Now();
                    // Returns 0 instead of a negative value if the clock reads earlier than
                    // BeginTime.
                    if (now > BeginTime)
                    {
                        return now - BeginTime;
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
                    var now = Now();
                    if (EndTime > now)
                    {
                        return EndTime - now;
                    }
                }
                
                return 0;
            }
        }

        public bool Immediately { get; set; }
        public Action<ITimer> OnTick { get; set; }

        /// <summary>
        /// A new System.Timers.Timer starts disabled with a 100 ms interval until Interval or
        /// Active is set.
        /// </summary>
        private Timer _timer = new Timer();
        private bool _asyncTick;

        public SystemTimer(string name, bool asyncTick)
        {
            Name = name;
            _asyncTick = asyncTick;
            _timer.Elapsed += (sender, e) =>
            {
                // Elapsed can still be raised after Stop by a callback already queued; this check
                // skips such a tick.
                if (Active)
                {
                    DoTick(true);
                }
            };
        }

        public void Destroy()
        {
            Dispose();
        }

        public void Restart(long interval)
        {
            // Disabling and re-enabling re-stamps BeginTime and EndTime and restarts the
            // countdown; with Immediately set it also ticks at once.
            Active = false;
            Interval = interval;
            Active = true;
        }
        
        public void Restart()
        {
            Active = false;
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
            if (_timer != null)
            {
                // A tick already posted to MessageLooper then sees Active as false and skips
                // OnTick.
                _timer.Dispose();
                _timer = null;
                OnTick = null;
            }
        }
        
        private void DoTick(bool evaluateTime)
        {
            if (evaluateTime)
            {
                BeginTime = Now();
                EndTime = BeginTime + Interval;
            }

            if (_asyncTick)
            {
                // Active is checked again because Stop may have run on another thread after
                // Elapsed fired.
                if (Active && OnTick != null)
                {
                    OnTick(this);
                }
            }
            else
            {
                // OnTick runs later on MessageLooper's side, so Active and OnTick are checked when
                // the posted action runs, not now.
                Singleton<MessageLooper>.Instance.Post(() =>
                {
                    if (Active && OnTick != null)
                    {
                        OnTick(this);
                    }
                });
            }
        }

        private long Now()
        {
            // UTC milliseconds since the Unix epoch.
            return UnixTimestamp.NowInMilliseconds;
        }
    }
}
