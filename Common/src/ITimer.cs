/*
 * Disposable named timer with an interval, begin, end, elapsed and remaining times, an Immediately
 * flag and a tick callback. It can be started, stopped, restarted with or without a new interval,
 * and destroyed.
 */
using System;

namespace Common
{
    public interface ITimer : IDisposable
    {
        string Name { get; }
        bool Active { get; set; }
        long Interval { get; set; }
        long BeginTime { get; }
        long EndTime { get; }
        long ElapsedTime { get; }
        long RemainingTime { get; }
        bool Immediately { get; set; }

        Action<ITimer> OnTick { get; set; }

        void Destroy();
        void Restart();
        void Restart(long interval);
        void Start();
        void Stop();
    }
}
