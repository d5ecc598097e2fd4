/*
 * Creates timers by type: System timers are built new, Unity timers are rented from a pool, and
 * Logic timers come from LogicTimerManager, which receives no asyncTick. Other types throw
 * NotImplementedException.
 */
using Common;

namespace AppCore.Common
{
    internal class InternalTimerFactory : ITimerFactory
    {
        public ITimer Create(TimerType type, string name = "", bool asyncTick = false)
        {
            switch (type)
            {
                case TimerType.System:
                    return new SystemTimer(name, asyncTick);
                case TimerType.Unity:
                    return UnityTimer.Create(name, asyncTick);
                case TimerType.Logic:
                    return LogicTimerManager.Instance.AddTimer(name);
            }

            throw new System.NotImplementedException();
        }
    }
}
