/*
 * Schedules active LogicTimers in a priority queue ordered by EndTime and fires the due ones on
 * each Update. Timers are rented from the shared ObjectPool with this manager attached. They
 * enqueue and dequeue themselves through AddActivedTimer and RemoveActivedTimer as their Active
 * state changes.
 */
using Priority_Queue;

namespace Common
{
    public class LogicTimerManager : Singleton<LogicTimerManager>
    {
        private readonly SimplePriorityQueue<LogicTimer, long> _activedTimers = new SimplePriorityQueue<LogicTimer, long>();

        public void Start()
        {
        }

        public void Stop()
        {
            // Dequeues every active timer and disposes it.
            while (_activedTimers.Count > 0)
            {
                _activedTimers.Dequeue().Dispose();
            }
        }

        public LogicTimer AddTimer(string name)
        {
            return Singleton<ObjectPool>.Instance.Rent<LogicTimer, LogicTimerManager, string>(this, name);
        }

        public void Update()
        {
            // Pops timers whose EndTime is at or before Now. DoTick moves EndTime to Now +
            // Interval with a positive Interval, so each timer fires at most once per Update and
            // missed periods are not caught up. With Interval 50 and Now rising by 33, ticks
            // happen at 66 and 132.
            while (_activedTimers.Count > 0)
            {
                var timer = _activedTimers.First;
                if (LogicTime.Now < timer.EndTime)
                    break;

                _activedTimers.Dequeue();
                // Cleared before the tick so that a Stop or Restart inside OnTick, which sets it,
                // can be detected afterwards. Restart has already re-enqueued the timer, so adding
                // it again is skipped.
                timer.InactivedTick = false;
                timer.DoTick(true);
                if (!timer.InactivedTick && timer.Active)
                {
                    AddActivedTimer(timer);
                }
            }
        }

        internal void AddActivedTimer(LogicTimer timer)
        {
            _activedTimers.Enqueue(timer, timer.EndTime);
        }

        internal void RemoveActivedTimer(LogicTimer timer)
        {
            _activedTimers.TryRemove(timer);
        }
    }
}
