/*
 * Wraps an enumerator as a pooled coroutine tied to the manager that steps it. Create rents an
 * instance from the shared ObjectPool, and DoInit binds the manager and enumerator. Destroy
 * returns the instance to the pool. When a manager is still set, DoBeforeDestroy blanks this
 * coroutine's slot in that manager's list, and DoDestroy clears both references for reuse.
 */
using System.Collections;

namespace Common
{
    [Poolable]
    public class LogicCoroutine : ILogicCoroutine
    {
        internal LogicCoroutineManager _manager;

        public IEnumerator States { get; private set; }

        public static LogicCoroutine Create(LogicCoroutineManager manager, IEnumerator states)
        {
            return Singleton<ObjectPool>.Instance.Rent<LogicCoroutine, LogicCoroutineManager, IEnumerator>(manager, states);
        }

        [PoolableInit]
        public void DoInit(LogicCoroutineManager manager, IEnumerator states)
        {
            _manager = manager;
            States = states;
        }

        [PoolableDestroy]
        public void DoDestroy()
        {
            _manager = null;
            States = null;
        }

        [PoolableBeforeDestroy]
        public void DoBeforeDestroy()
        {
            // The manager sets _manager to null before it destroys a coroutine itself, so this
            // removal runs for coroutines destroyed by other code and leaves a null slot that
            // RunOnce later drops.
            _manager?.RemoveCoroutine(this);
        }

        public void Destroy()
        {
            Singleton<ObjectPool>.Instance.Return(this);
        }
    }
}
