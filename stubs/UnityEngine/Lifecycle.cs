// Stand-in for part of the Unity engine: how the script messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy...) are found by name and sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Messages are looked up by name like Unity does: instance methods of any visibility, declared on the type or a base
    /// class, with no parameters (or the given parameter types). An exception thrown by a message is logged
    /// (Debug.LogException) and the caller goes on, as in Unity.
    /// </summary>
    internal static class Lifecycle
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The per-frame messages of one behaviour, looked up once.</summary>
        internal sealed class Messages
        {
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo FixedUpdate;

            public Messages(Type type)
            {
                Update = Find(type, "Update");
                LateUpdate = Find(type, "LateUpdate");
                FixedUpdate = Find(type, "FixedUpdate");
            }
        }

        internal static MethodInfo Find(Type type, string name, params Type[] parameterTypes)
        {
            if (parameterTypes.Length == 0)
            {
                lock (s_Cache)
                {
                    if (s_Cache.TryGetValue((type, name), out var cached))
                    {
                        return cached;
                    }
                }
            }
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, Flags, null, parameterTypes, null);
                if (found != null && (found.IsGenericMethodDefinition || found.IsAbstract))
                {
                    found = null;
                }
            }
            if (parameterTypes.Length == 0)
            {
                lock (s_Cache)
                {
                    s_Cache[(type, name)] = found;
                }
            }
            return found;
        }

        /// <summary>Sends a message if the behaviour has it; a Start that returns IEnumerator runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method;
            if (args.Length == 0)
            {
                method = Find(mb.GetType(), name);
            }
            else
            {
                var types = new Type[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    types[i] = args[i]?.GetType() ?? typeof(object);
                }
                method = Find(mb.GetType(), name, types);
            }
            Call(mb, method, args);
        }

        internal static void Call(MonoBehaviour mb, MethodInfo method, object[] args = null)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(mb, args == null || args.Length == 0 ? null : args);
                if (result is IEnumerator routine && method.Name == "Start")
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
            }
        }

        /// <summary>The GameObjects of a transform's subtree, depth first, the transform's own first.</summary>
        internal static void CollectSubtree(Transform root, List<GameObject> result)
        {
            result.Add(root.m_GameObject);
            foreach (var child in root.m_Children.ToArray())
            {
                CollectSubtree(child, result);
            }
        }

        /// <summary>
        /// Applies a change to the hierarchy (SetActive, SetParent) and then sends Awake/OnEnable to the objects that became
        /// active in the hierarchy and OnDisable to those that stopped being so.
        /// </summary>
        internal static void ChangeHierarchy(Transform root, Action change)
        {
            var subtree = new List<GameObject>();
            CollectSubtree(root, subtree);
            var before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++)
            {
                before[i] = subtree[i].activeInHierarchy;
            }
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                var go = subtree[i];
                bool now = go.activeInHierarchy;
                if (now && !before[i])
                {
                    ActivateAll(go);
                }
                else if (!now && before[i])
                {
                    Deactivate(go);
                }
            }
        }

        /// <summary>Awake (once) and OnEnable (if enabled) for each behaviour of a GameObject that became active.</summary>
        internal static void ActivateAll(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour mb)
                {
                    Activate(mb);
                }
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                EngineHost.AddPendingStart(mb);
                Send(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        /// <summary>OnDisable for each enabled behaviour of a GameObject that became inactive; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = false;
                        Send(mb, "OnDisable");
                    }
                    mb.StopAllCoroutines();
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled)
            {
                Activate(mb);
            }
            else if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Send(mb, "OnDisable");
            }
        }
    }
}
