// Stand-in for Unity's coroutine types (Coroutine, YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, WaitUntil, WaitWhile, CustomYieldInstruction, AsyncOperation), run by EngineHost.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine at the first frame whose Time.time reaches the yield time plus seconds (scaled time).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Like Unity: an IEnumerator whose MoveNext is keepWaiting, so the coroutine waits while it is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>Waits until the predicate is true (checked once a frame).</summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    /// <summary>Waits while the predicate is true (checked once a frame).</summary>
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>Waits in unscaled time (Time.realtimeSinceStartup, advanced by the frame pump).</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_WaitUntilTime = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntilTime < 0f)
                {
                    m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
                if (!wait)
                {
                    Reset();
                }
                return wait;
            }
        }

        public override void Reset()
        {
            m_WaitUntilTime = -1f;
        }
    }

    /// <summary>
    /// An operation that finishes in a later frame. EngineHost.RunFrame polls the scheduled ones at the start of each
    /// frame: when Poll returns true, isDone turns true and completed is raised. Subclasses (ResourceRequest, and later
    /// scene loads and web requests) override Poll.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool m_IsDone;
        private Action<AsyncOperation> m_Completed;
        internal float m_Progress;

        public bool isDone => m_IsDone;
        public float progress => m_IsDone ? 1f : m_Progress;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Like Unity, a handler added after the operation is done is called at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_IsDone)
                {
                    value?.Invoke(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove => m_Completed -= value;
        }

        /// <summary>Called once a frame until it returns true.</summary>
        internal virtual bool Poll() => true;

        internal void Complete()
        {
            if (m_IsDone)
            {
                return;
            }
            m_IsDone = true;
            var handlers = m_Completed;
            m_Completed = null;
            if (handlers == null)
            {
                return;
            }
            foreach (Action<AsyncOperation> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// A running coroutine (what StartCoroutine returns). It steps at once up to its first yield, then once a frame
    /// after Update while its wait is over: null or an unknown value waits one frame, WaitForSeconds waits scaled time,
    /// an AsyncOperation until isDone, a Coroutine until it ends; a yielded IEnumerator (CustomYieldInstruction too)
    /// runs nested in place.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Wait;
        private float m_WaitUntil;
        private int m_StepFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Wait = null;
        }

        internal bool IsReady()
        {
            if (m_Done || m_StepFrame == Time.frameCount)
            {
                return false;
            }
            switch (m_Wait)
            {
                case WaitForSeconds _:
                    return Time.time >= m_WaitUntil;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine co:
                    return co.m_Done;
                default:
                    return true;
            }
        }

        internal void Step()
        {
            m_StepFrame = Time.frameCount;
            m_Wait = null;
            while (!m_Done && m_Stack.Count > 0)
            {
                var top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Stop();
                    Debug.LogException(e, m_Owner);
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested && !(top is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = current;
                if (current is WaitForSeconds seconds)
                {
                    m_WaitUntil = Time.time + seconds.m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
