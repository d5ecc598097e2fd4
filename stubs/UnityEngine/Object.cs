// Stand-in for Unity's UnityEngine.Object: the base of every engine object, with Unity's "destroyed == null" equality, Destroy, Instantiate and FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61,
    }

    /// <summary>
    /// Like Unity, a destroyed object compares equal to null (==, != and the bool conversion), though the C#
    /// reference stays. Destroy takes effect at the end of the frame (see EngineHost.RunFrame), DestroyImmediate at once.
    /// </summary>
    public class Object
    {
        private static int s_NextInstanceId;

        private int m_InstanceId;
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public Object()
        {
            m_InstanceId = Interlocked.Increment(ref s_NextInstanceId);
        }

        public string name
        {
            get => GetName();
            set => SetName(value ?? string.Empty);
        }

        public HideFlags hideFlags { get; set; }

        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        public override int GetHashCode() => m_InstanceId;

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return CompareBaseObjects(this, other as Object);
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);
        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);

        private static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = a is null;
            bool bNull = b is null;
            if (aNull && bNull)
            {
                return true;
            }
            if (bNull)
            {
                return a.m_Destroyed;
            }
            if (aNull)
            {
                return b.m_Destroyed;
            }
            return ReferenceEquals(a, b);
        }

        /// <summary>Destroys the object now: overridden by GameObject and Component to run OnDisable/OnDestroy.</summary>
        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        /// <summary>A shallow copy with a new instance id (Instantiate of objects that are neither GameObjects nor Components).</summary>
        internal Object CloneShallow()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceId = Interlocked.Increment(ref s_NextInstanceId);
            copy.m_Destroyed = false;
            return copy;
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj is null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            // The allowDestroyingAssets flag is ignored in this stub, and the object is destroyed
            // whatever it is. Unity instead refuses to destroy an asset unless that flag is true.
            obj.DestroyNow();
        }

        /// <summary>Marks the root GameObject so a scene change keeps it (the flag is GameObject.m_DontDestroyOnLoad).</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Targets that are neither a GameObject nor a Component are dropped here without a
            // message. Unity's DontDestroyOnLoad accepts any Object.
            if (go is null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Instantiate(original, parent, true, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, true, position, rotation);

        // ---- Find ----

        /// <summary>The first live component of the type on an active GameObject of the scene (prefab templates are not searched).</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var obj in FindAll(type, true))
            {
                return obj;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type) => new List<Object>(FindAll(type, true)).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var obj in FindAll(typeof(T), true))
            {
                list.Add((T)obj);
            }
            return list.ToArray();
        }

        /// <summary>
        /// This stub searches only the GameObjects that EngineHost.SceneObjects yields and the live
        /// components on them. Unity's FindObjectOfType also returns other loaded objects of the
        /// type, such as ScriptableObject instances.
        /// </summary>
        private static IEnumerable<Object> FindAll(Type type, bool activeOnly)
        {
            foreach (var go in EngineHost.SceneObjects())
            {
                if (activeOnly && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (var c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
