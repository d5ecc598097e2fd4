// Stand-in for part of the Unity engine: which fields are serialized, how a new component's null fields get defaults, and how Instantiate copies objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rules: a field is serialized when it is public or [SerializeField], not static, readonly, const or
    /// [NonSerialized], and of a serializable type (primitive, enum, string, UnityEngine.Object, a UnityEngine struct,
    /// a [Serializable] class or struct outside System, or a one-level array/List of those).
    /// </summary>
    internal static class SerializationRules
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The serialized fields of a type and its bases, base fields first; the engine's core classes have none.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var cached))
                {
                    return cached;
                }
            }
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            var result = new List<FieldInfo>();
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (IsSerializableType(f.FieldType))
                    {
                        result.Add(f);
                    }
                }
            }
            var fields = result.ToArray();
            lock (s_Fields)
            {
                s_Fields[type] = fields;
            }
            return fields;
        }

        private static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(GameObject) || t == typeof(Transform);
        }

        internal static bool IsSerializableType(Type t) => IsSerializableType(t, true);

        private static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            }
            if (t.IsAbstract || t.IsInterface || t.IsPointer || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            var ns = t.Namespace ?? string.Empty;
            if (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal))
            {
                return false;
            }
            if (t.IsValueType && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal)))
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>A new instance by the parameterless constructor (any visibility), or an uninitialized one.</summary>
        internal static object CreateInstance(Type t)
        {
            if (t.IsValueType)
            {
                return Activator.CreateInstance(t);
            }
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : FormatterServices.GetUninitializedObject(t);
        }
    }

    /// <summary>
    /// What a component gets when it is added (or instantiated) with fields left null, as if Unity had deserialized
    /// it: strings "", arrays and lists empty, UnityEvents and [Serializable] classes new instances (their own fields
    /// filled too). With EngineHost.CreatePlaceholderObjects, a null UnityEngine.Object field gets a blank placeholder:
    /// a child GameObject named after the field (for a GameObject or Transform field), that child carrying a new
    /// component of the field's type (for a concrete component type), or a new blank object (other concrete types).
    /// Placeholders are nested at most MaxPlaceholderDepth deep; abstract field types stay null.
    /// </summary>
    internal static class SerializedFields
    {
        internal const int MaxPlaceholderDepth = 2;
        private const int MaxValueDepth = 8;

        [ThreadStatic]
        private static int s_PlaceholderDepth;

        /// <summary>Above 0 while a prefab file is read: its values are set first, then the rest is filled.</summary>
        [ThreadStatic]
        internal static int s_Deferred;

        internal static void FillDefaults(Component component)
        {
            if (s_Deferred > 0)
            {
                return;
            }
            FillObject(component, component, 0);
        }

        /// <summary>Fills null strings, arrays, lists and [Serializable] values of an object that has no GameObject (no placeholders).</summary>
        internal static void FillValues(object target)
        {
            FillObject(target, null, 0);
        }

        private static void FillObject(object target, Component owner, int depth)
        {
            foreach (var field in SerializationRules.SerializedFields(target.GetType()))
            {
                var value = field.GetValue(target);
                if (value is null)
                {
                    var made = MakeDefault(field.FieldType, field.Name, owner, depth);
                    if (made != null)
                    {
                        field.SetValue(target, made);
                    }
                }
                else if (!(value is Object) && !(value is UnityEventBase) && !field.FieldType.IsValueType
                    && !(value is string) && !(value is IList) && depth < MaxValueDepth)
                {
                    FillObject(value, owner, depth + 1);
                }
            }
        }

        private static object MakeDefault(Type type, string name, Component owner, int depth)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return MakePlaceholder(type, name, owner);
            }
            if (type.IsValueType || type.IsAbstract || depth >= MaxValueDepth)
            {
                return null;
            }
            var instance = SerializationRules.CreateInstance(type);
            if (!(instance is UnityEventBase))
            {
                FillObject(instance, owner, depth + 1);
            }
            return instance;
        }

        private static Object MakePlaceholder(Type type, string name, Component owner)
        {
            if (!EngineHost.CreatePlaceholderObjects || s_PlaceholderDepth >= MaxPlaceholderDepth || type.IsAbstract || owner?.gameObject == null)
            {
                return null;
            }
            s_PlaceholderDepth++;
            try
            {
                return Blank(type, name, owner.transform);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"No placeholder for {type.Name} {name}: {e.Message}");
                return null;
            }
            finally
            {
                s_PlaceholderDepth--;
            }
        }

        /// <summary>A blank object: a child of the parent named after the field (carrying the component), or a new blank object.</summary>
        internal static Object Blank(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                if (type == typeof(GameObject))
                {
                    return go;
                }
                return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            }
            var blank = (Object)SerializationRules.CreateInstance(type);
            blank.name = name;
            return blank;
        }
    }

    /// <summary>
    /// Instantiate: a GameObject (or a component's GameObject) is copied with its children and components; serialized
    /// fields are copied deeply, with references to objects inside the copied hierarchy pointing at their copies
    /// (UnityEvent listeners added at run time are not copied, as in Unity). The copy is built inactive and then given
    /// the original's activeSelf, so Awake/OnEnable run once it is complete. Other objects are copied shallowly.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                var copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var root = CopyTree(sourceRoot, map, null);
            root.name = sourceRoot.name + "(Clone)";

            var source = sourceRoot.transform;
            var target = root.transform;
            var worldPosition = source.position;
            var worldRotation = source.rotation;
            if (parent != null)
            {
                target.m_Parent = parent;
                parent.m_Children.Add(target);
            }
            if (position.HasValue)
            {
                target.position = position.Value;
                target.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent == null || worldPositionStays)
            {
                target.position = worldPosition;
                target.rotation = worldRotation;
            }

            foreach (var pair in map)
            {
                if (pair.Key is Component sourceComponent && !(pair.Key is Transform))
                {
                    if (sourceComponent is MonoBehaviour)
                    {
                        CopyFields(sourceComponent, pair.Value, map);
                    }
                    else
                    {
                        EngineState.Copy(sourceComponent, (Component)pair.Value, map);
                    }
                }
            }
            foreach (var pair in map)
            {
                if (pair.Value is Component component && !(component is Transform))
                {
                    SerializedFields.FillDefaults(component);
                }
            }

            root.SetActive(sourceRoot.m_ActiveSelf);
            return map[original];
        }

        /// <summary>A child's copy is put under its parent's before its components are added, so none wakes before the copy is complete.</summary>
        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name, parent != null && source.m_ActiveSelf);
            if (parent != null)
            {
                copy.transform.m_Parent = parent;
                parent.m_Children.Add(copy.transform);
            }
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocalValuesFrom(source.transform);
            foreach (var component in source.m_Components)
            {
                if (component is Transform || component.m_Destroyed)
                {
                    continue;
                }
                var copied = copy.AddComponentInternal(component.GetType(), false);
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)copied).m_Enabled = behaviour.m_Enabled;
                }
                copied.hideFlags = component.hideFlags;
                map[component] = copied;
            }
            foreach (var child in source.transform.m_Children)
            {
                CopyTree(child.m_GameObject, map, copy.transform);
            }
            return copy;
        }

        /// <summary>A new event with the persistent listeners of the original, pointed at the copies (run-time ones are not copied).</summary>
        internal static UnityEventBase CopyEvent(UnityEventBase unityEvent, Dictionary<Object, Object> map)
        {
            var copied = (UnityEventBase)SerializationRules.CreateInstance(unityEvent.GetType());
            foreach (var call in unityEvent.m_PersistentCalls)
            {
                copied.m_PersistentCalls.Add(new KeyValuePair<Object, MethodInfo>(map.TryGetValue(call.Key, out var target) ? target : call.Key, call.Value));
            }
            return copied;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializationRules.SerializedFields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case string _:
                    return value;
                case UnityEventBase unityEvent:
                    return CopyEvent(unityEvent, map);
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (depth > 16)
            {
                return null;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            var fields = SerializationRules.SerializedFields(type);
            if (fields.Length == 0 && type.IsValueType)
            {
                return value;
            }
            var result = SerializationRules.CreateInstance(type);
            foreach (var field in fields)
            {
                field.SetValue(result, CopyValue(field.GetValue(value), map, depth + 1));
            }
            return result;
        }
    }

    /// <summary>
    /// Instantiate of a built-in engine component (AudioSource, Camera, Canvas, renderers, Animation...: the
    /// components that are not MonoBehaviours) copies its whole state, as Unity does: every instance field its own
    /// classes declare. References to objects inside the copied hierarchy point at their copies; lists, arrays,
    /// dictionaries and sets are new collections; other class values are shallow copies.
    /// </summary>
    internal static class EngineState
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static void Copy(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (var field in t.GetFields(Flags))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
                }
            }
            target.AfterEngineCopy();
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case string _:
                    return value;
                case Delegate _:
                    return null;
                case UnityEventBase unityEvent:
                    return Cloner.CopyEvent(unityEvent, map);
            }
            var type = value.GetType();
            if (type.IsValueType || depth > 8)
            {
                return value;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                if (definition == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in (IList)value)
                    {
                        list.Add(CopyValue(item, map, depth + 1));
                    }
                    return list;
                }
                if (definition == typeof(Dictionary<,>) || definition == typeof(HashSet<>))
                {
                    return Activator.CreateInstance(type, value);
                }
            }
            return s_MemberwiseClone.Invoke(value, null);
        }
    }
}
