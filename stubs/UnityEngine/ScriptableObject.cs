// Stand-in for part of the Unity engine: ScriptableObject (CreateInstance fills the serialized fields' defaults and sends Awake and OnEnable, as Unity does).
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// CreateInstance finds a ScriptableObject type by name in the loaded assemblies, or takes the
    /// type itself, and builds it with its parameterless constructor of any visibility. It then
    /// fills null serialized fields through SerializedFields.FillValues and sends Awake and
    /// OnEnable. DestroyNow sends OnDisable and OnDestroy. Send invokes only the most derived
    /// declaration of each message.
    /// </summary>
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type;
                try
                {
                    type = assembly.GetType(className, false);
                }
                catch (Exception)
                {
                    continue;
                }
                if (type != null && typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    return CreateInstance(type);
                }
            }
            Debug.LogError($"Instance of {className} couldn't be created because there is no script with that name.");
            return null;
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError($"Instance of {type?.Name} couldn't be created: it is not a concrete ScriptableObject.");
                return null;
            }
            ScriptableObject instance;
            try
            {
                instance = (ScriptableObject)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            instance.name = string.Empty;
            SerializedFields.FillValues(instance);
            Send(instance, "Awake");
            Send(instance, "OnEnable");
            return instance;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            Send(this, "OnDisable");
            Send(this, "OnDestroy");
            base.DestroyNow();
        }

        private static void Send(ScriptableObject target, string message)
        {
            for (var t = target.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null)
                {
                    continue;
                }
                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
                return;
            }
        }
    }
}
