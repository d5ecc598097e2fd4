// Stand-in for Unity's UnityEngine.Events: UnityEvent (0-2 arguments) with run-time listeners and the listeners a prefab sets, and the UnityAction delegates.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>
    /// Listeners are called in the order they were added, those a prefab file sets (persistent: a method of an object
    /// of the prefab, kept by Instantiate and pointed at the copy) before the run-time ones; Invoke calls the listeners
    /// present when it starts, and an exception from a listener goes to the caller. RemoveListener removes every
    /// registration of that delegate.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> m_Calls;

        [NonSerialized]
        internal List<KeyValuePair<Object, MethodInfo>> m_PersistentCalls = new List<KeyValuePair<Object, MethodInfo>>();

        /// <summary>Calls each persistent listener, with the event's arguments when the method takes them.</summary>
        protected void InvokePersistent(params object[] args)
        {
            foreach (var call in m_PersistentCalls.ToArray())
            {
                try
                {
                    call.Value.Invoke(call.Key, call.Value.GetParameters().Length == args.Length ? args : Array.Empty<object>());
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private List<Delegate> Calls => m_Calls ?? (m_Calls = new List<Delegate>());

        protected void AddCall(Delegate call)
        {
            if (call != null)
            {
                Calls.Add(call);
            }
        }

        protected void RemoveCall(Delegate call)
        {
            if (call != null)
            {
                Calls.RemoveAll(d => d.Equals(call));
            }
        }

        protected Delegate[] GetCalls() => m_Calls == null ? Array.Empty<Delegate>() : m_Calls.ToArray();

        public void RemoveAllListeners() => m_Calls?.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction call) => AddCall(call);
        public void RemoveListener(UnityAction call) => RemoveCall(call);

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in GetCalls())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> call in GetCalls())
            {
                call(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
        public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            InvokePersistent(arg0, arg1);
            foreach (UnityAction<T0, T1> call in GetCalls())
            {
                call(arg0, arg1);
            }
        }
    }
}
