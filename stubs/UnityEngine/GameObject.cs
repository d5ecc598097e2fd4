// Stand-in for Unity's GameObject: components, activation (SetActive/activeSelf/activeInHierarchy) and the component queries.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every GameObject gets a RectTransform (a Transform subclass) as its transform. A GameObject marked as an asset
    /// (m_IsAsset: a prefab template not in the scene) is never active in the hierarchy, so its components get no
    /// lifecycle messages; Instantiate gives a live scene copy.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        private readonly Transform m_Transform;
        private string m_Name;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool active)
        {
            m_Name = name ?? string.Empty;
            m_ActiveSelf = active;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.RegisterGameObject(this);
        }

        internal override string GetName() => m_Name;
        internal override void SetName(string value) => m_Name = value;

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is accepted and kept in this stub, unlike Unity, which reports an error and does
        /// not change the layer when the value is outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// This stub only compares the two strings, so a tag name that was never defined simply
        /// gives false, unlike Unity, which also logs an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed GameObject reads as inactive in this stub, unlike Unity, which
                // throws a MissingReferenceException when a property of a destroyed GameObject is
                // read.
                if (m_Destroyed)
                {
                    return false;
                }
                for (var t = m_Transform; t != null; t = t.m_Parent)
                {
                    var go = t.m_GameObject;
                    if (!go.m_ActiveSelf || go.m_IsAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>Activation reaches the whole hierarchy: Awake/OnEnable or OnDisable run at once where activeInHierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            Lifecycle.ChangeHierarchy(m_Transform, () => m_ActiveSelf = value);
        }

        // ---- AddComponent ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                throw new ArgumentNullException(nameof(componentType));
            }
            if (!typeof(Component).IsAssignableFrom(componentType))
            {
                throw new ArgumentException($"AddComponent asking for invalid type '{componentType.FullName}'.");
            }
            if (componentType.IsAbstract || componentType.IsGenericTypeDefinition)
            {
                Debug.LogError($"Cannot add component of type '{componentType.Name}' because it is abstract.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                // Every GameObject already carries its (Rect)Transform.
                return m_Transform;
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogWarning($"The component {componentType.Name} can't be added because {name} already contains the same component.");
                return null;
            }
            AddRequiredComponents(componentType);
            return AddComponentInternal(componentType, true);
        }

        /// <summary>Like Unity, AddComponent first adds the components that [RequireComponent] names and the object lacks.</summary>
        private void AddRequiredComponents(Type componentType)
        {
            if (s_AddingRequired == null)
            {
                s_AddingRequired = new HashSet<Type>();
            }
            if (!s_AddingRequired.Add(componentType))
            {
                return;
            }
            try
            {
                foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    {
                        if (required != null && required != componentType && !s_AddingRequired.Contains(required)
                            && GetComponent(required) == null && typeof(Component).IsAssignableFrom(required) && !required.IsAbstract)
                        {
                            AddComponent(required);
                        }
                    }
                }
            }
            finally
            {
                s_AddingRequired.Remove(componentType);
            }
        }

        /// <summary>The component types whose required components are being added (guards against cycles).</summary>
        [ThreadStatic]
        private static HashSet<Type> s_AddingRequired;

        /// <summary>
        /// Creates the component; with fillFields, null serialized fields get defaults as Unity's deserialization would
        /// (SerializedFields.FillDefaults); then Awake and OnEnable run at once if the object is active in the hierarchy.
        /// </summary>
        internal Component AddComponentInternal(Type componentType, bool fillFields)
        {
            Component component;
            try
            {
                component = (Component)Activator.CreateInstance(componentType, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            component.m_GameObject = this;
            m_Components.Add(component);
            component.OnAttached();
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.RegisterBehaviour(behaviour);
            }
            if (fillFields)
            {
                SerializedFields.FillDefaults(component);
            }
            if (component is MonoBehaviour mb && activeInHierarchy)
            {
                Lifecycle.Activate(mb);
            }
            return component;
        }

        // ---- GetComponent ----

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            CollectOwn(type, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentInChildren(typeof(T), includeInactive) is T t ? t : default;

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list, false);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));

        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInParent(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        public T GetComponentInParent<T>(bool includeInactive = false) => GetComponentInParent(typeof(T), includeInactive) is T t ? t : default;

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInParent(type, includeInactive, list, false);
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Cast<T>(GetComponentsInParent(typeof(T), includeInactive));

        private bool CollectOwn(Type type, List<Component> list, bool firstOnly = false)
        {
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Depth first, self included; without includeInactive only objects active in the hierarchy count.</summary>
        private bool CollectInChildren(Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return false;
            }
            if (CollectOwn(type, list, firstOnly) && firstOnly)
            {
                return true;
            }
            foreach (var child in m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.CollectInChildren(type, includeInactive, list, firstOnly) && firstOnly)
                {
                    return true;
                }
            }
            return false;
        }

        private void CollectInParent(Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (go.CollectOwn(type, list, firstOnly) && firstOnly)
                {
                    return;
                }
            }
        }

        private static T[] Cast<T>(Component[] components)
        {
            var result = new T[components.Length];
            for (int i = 0; i < components.Length; i++)
            {
                result[i] = (T)(object)components[i];
            }
            return result;
        }

        // ---- Destroy ----

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            var subtree = new List<GameObject>();
            Lifecycle.CollectSubtree(m_Transform, subtree);
            foreach (var go in subtree)
            {
                if (go.activeInHierarchy)
                {
                    Lifecycle.Deactivate(go);
                }
            }
            foreach (var go in subtree)
            {
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        if (mb.m_Awoken)
                        {
                            Lifecycle.Send(mb, "OnDestroy");
                        }
                        mb.Release();
                    }
                    c.m_Destroyed = true;
                }
            }
            var parent = m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(m_Transform);
                m_Transform.m_Parent = null;
            }
            foreach (var go in subtree)
            {
                go.m_Destroyed = true;
                EngineHost.UnregisterGameObject(go);
            }
        }
    }
}
