/*
 * Steps a list of coroutines with one MoveNext per RunOnce call and destroys each one when its
 * enumerator ends. Removal requested from elsewhere nulls the slot instead of shrinking the list.
 * RunOnce drops null slots as it reaches them, so the list it is walking does not shift under it.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public class LogicCoroutineManager : Singleton<LogicCoroutineManager>
    {
        private readonly List<LogicCoroutine> _coroutines = new List<LogicCoroutine>();

        public void Start()
        {
        }

        public void Stop()
        {
            // Clearing _manager before Destroy stops the coroutine's before-destroy hook from
            // calling back into this list during the loop.
            for (var index = _coroutines.Count - 1; index >= 0; index--)
            {
                var coroutine = _coroutines[index];
                if (coroutine != null)
                {
                    coroutine._manager = null;
                    coroutine.Destroy();
                }
            }
            _coroutines.Clear();
        }

        public void RunOnce()
        {
            var index = 0;
            while (index < _coroutines.Count)
            {
                var coroutine = _coroutines[index];
                if (coroutine == null)
                {
                    _coroutines.RemoveAt(index);
                    continue;
                }

                // Only the result of MoveNext is used and the yielded value is ignored, so each
                // yield pauses the coroutine for exactly one RunOnce.
                if (!coroutine.States.MoveNext())
                {
                    // The enumerator may have destroyed its own coroutine while running, which
                    // nulls this slot; in that case the coroutine is only removed, not destroyed
                    // again.
                    if (_coroutines[index] == coroutine)
                    {
                        coroutine._manager = null;
                        coroutine.Destroy();
                    }
                    _coroutines.RemoveAt(index);
                    continue;
                }

                // Coroutines started during this pass are appended, and because Count is read on
                // each iteration they are stepped in the same pass.
                index++;
            }
        }

        public ILogicCoroutine StartCoroutine(IEnumerator states)
        {
            var coroutine = LogicCoroutine.Create(this, states);
            _coroutines.Add(coroutine);
            return coroutine;
        }

        internal void RemoveCoroutine(LogicCoroutine coroutine)
        {
            var index = _coroutines.IndexOf(coroutine);
            if (index >= 0)
                _coroutines[index] = null;
        }
    }
}
