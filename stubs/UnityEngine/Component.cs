// Stand-in for Unity's Component, Behaviour and MonoBehaviour: component queries, enabled, coroutines and Invoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();

        internal override void SetName(string value)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentInChildren(t, includeInactive);
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public Component GetComponentInParent(Type t, bool includeInactive = false) => m_GameObject.GetComponentInParent(t, includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component[] GetComponentsInParent(Type t, bool includeInactive = false) => m_GameObject.GetComponentsInParent(t, includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);

        /// <summary>Called on a built-in component's copy once Instantiate has copied its state (EngineState).</summary>
        internal virtual void AfterEngineCopy()
        {
        }

        /// <summary>Called once the component is on its GameObject, before Awake (engine components hook in here).</summary>
        internal virtual void OnAttached()
        {
        }

        /// <summary>Removes the component now (MonoBehaviour overrides it to run OnDisable/OnDestroy).</summary>
        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            m_GameObject?.m_Components.Remove(this);
            m_Destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Setting it on an active object runs OnEnable/OnDisable at once (MonoBehaviours).</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour mb)
                {
                    Lifecycle.EnabledChanged(mb);
                }
            }
        }

        /// <summary>As in Unity, a script is not yet active and enabled while its object activates until its OnEnable has run.</summary>
        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy
            && !(this is MonoBehaviour mb && !mb.m_EnableCalled);
    }

    /// <summary>
    /// Unity's script base. The messages (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy,
    /// OnApplicationQuit, OnTransformParentChanged) are found by name, private ones and base-class ones too, and are
    /// called by the GameObject (activation, destruction) and by EngineHost.RunFrame.
    /// Coroutines stop when the GameObject is deactivated or the behaviour destroyed (not on enabled = false, as in Unity);
    /// Invoke calls stop only when the behaviour is destroyed or cancelled.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableCalled;
        internal Lifecycle.Messages m_Messages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException(nameof(routine));
            }
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineHost.AddCoroutine(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineHost.CoroutinesOf(this))
            {
                if (c.m_Routine == routine)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineHost.CoroutinesOf(this))
            {
                c.Stop();
            }
        }

        /// <summary>Calls the parameterless method of that name after time seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var method = Lifecycle.Find(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called.");
                return;
            }
            EngineHost.AddInvoke(new EngineHost.InvokeCall(this, methodName, method, Time.time + time, repeatRate));
        }

        public void CancelInvoke() => EngineHost.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName ?? string.Empty);

        public bool IsInvoking() => EngineHost.IsInvoking(this, null);

        public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName ?? string.Empty);

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            if (m_EnableCalled)
            {
                m_EnableCalled = false;
                Lifecycle.Send(this, "OnDisable");
            }
            if (m_Awoken)
            {
                Lifecycle.Send(this, "OnDestroy");
            }
            Release();
            base.DestroyNow();
        }

        /// <summary>Stops the behaviour's coroutines and Invoke calls and takes it out of the frame loop.</summary>
        internal void Release()
        {
            StopAllCoroutines();
            EngineHost.CancelInvoke(this, null);
            EngineHost.UnregisterBehaviour(this);
        }
    }
}
