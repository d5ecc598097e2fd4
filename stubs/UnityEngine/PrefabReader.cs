// Stand-in for part of the Unity engine: reads a prefab's text file into its template object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The prefab format (one statement a line; # and // start comment lines; indentation is free):
    ///   ComponentName        a component on the current object (the root until a child line)
    ///   .field = value       a field or property of the component above (of the GameObject before any component line:
    ///                        `.active = false`); `.a.b = v` sets b of the value or component in a (made blank when null)
    ///   .event += Path:Method   a listener set in the editor: the method (public or not) of the first component of that
    ///                        object that has it, called when the UnityEvent is invoked (Instantiate points it at the copy)
    ///   > Name               a child of the root; `>> Name` a child of the last `>` one, and so on
    /// Values: numbers, true/false, "text", an enum member's name, #RRGGBB or #RRGGBBAA, (x, y) (x, y, z) (x, y, z, w),
    /// a path to an object of this prefab (`Name/Child`, `.` the root: that object, or its component of the field's
    /// type), [v, v, ...] for an array or list, `_` for a blank placeholder of the field's (element) type, null.
    /// Values are set once the whole tree is built; then every field left null gets its blank filling.
    /// </summary>
    internal static class PrefabReader
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private struct Assignment
        {
            public object Target;
            public GameObject Owner;
            public string Path;
            public string Value;
            public int Line;
            public bool Add;
        }

        internal static GameObject Read(string text, string name)
        {
            var root = new GameObject(name) { m_IsAsset = true };
            var levels = new List<GameObject> { root };
            var current = root;
            object target = root;
            var assignments = new List<Assignment>();
            var lines = text.Split('\n');
            SerializedFields.s_Deferred++;
            try
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || line.StartsWith("//", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    if (line[0] == '>')
                    {
                        int depth = line.TakeWhile(c => c == '>').Count();
                        if (depth > levels.Count)
                        {
                            Warn(name, i, $"'{line}' has no parent at depth {depth - 1}");
                            continue;
                        }
                        current = new GameObject(line.Substring(depth).Trim());
                        current.transform.SetParent(levels[depth - 1].transform, false);
                        levels.RemoveRange(depth, levels.Count - depth);
                        levels.Add(current);
                        target = current;
                    }
                    else if (line[0] == '.')
                    {
                        int eq = line.IndexOf('=');
                        if (eq < 0)
                        {
                            Warn(name, i, $"'{line}' has no '='");
                            continue;
                        }
                        bool add = line[eq - 1] == '+';
                        assignments.Add(new Assignment { Target = target, Owner = current, Path = line.Substring(1, eq - (add ? 2 : 1)).Trim(), Value = line.Substring(eq + 1).Trim(), Line = i, Add = add });
                    }
                    else
                    {
                        var type = AssetLoading.FindComponentType(line);
                        if (type == null)
                        {
                            Warn(name, i, $"no component class '{line}' is loaded");
                            continue;
                        }
                        try
                        {
                            target = typeof(Transform).IsAssignableFrom(type) ? current.transform : current.AddComponent(type) ?? (object)current;
                        }
                        catch (Exception e)
                        {
                            Warn(name, i, $"could not add '{line}': {e.Message}");
                        }
                    }
                }
                foreach (var a in assignments)
                {
                    try
                    {
                        Set(a.Target, a.Path.Split('.'), 0, a.Value, root, a.Owner, a.Add);
                    }
                    catch (Exception e)
                    {
                        Warn(name, a.Line, $".{a.Path} = {a.Value}: {e.Message}");
                    }
                }
            }
            finally
            {
                SerializedFields.s_Deferred--;
            }
            foreach (var component in root.GetComponentsInChildren<Component>(true).ToList())
            {
                if (!(component is Transform))
                {
                    SerializedFields.FillDefaults(component);
                }
            }
            return root;
        }

        private static void Warn(string prefab, int line, string message)
        {
            Debug.LogError($"Prefab '{prefab}' line {line + 1}: {message}");
        }

        /// <summary>Sets path[index..] of target; a value-type member in the way is written back.</summary>
        private static void Set(object target, string[] path, int index, string text, GameObject root, GameObject owner, bool add)
        {
            if (target is GameObject go && path.Length == 1 && path[0] == "active")
            {
                go.m_ActiveSelf = (bool)Parse(typeof(bool), text, path[0], root, owner);
                return;
            }
            var member = (MemberInfo)FindField(target.GetType(), path[index]) ?? FindProperty(target.GetType(), path[index])
                ?? throw new MissingMemberException(target.GetType().Name, path[index]);
            var type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
            object value;
            if (index == path.Length - 1 && add)
            {
                value = Get(member, target) ?? SerializationRules.CreateInstance(type);
                ((Events.UnityEventBase)value).m_PersistentCalls.Add(Listener(text, root));
            }
            else if (index == path.Length - 1)
            {
                value = Parse(type, text, path[index], root, owner);
            }
            else
            {
                value = Get(member, target);
                if (value == null || (value is Object o && o == null))
                {
                    value = typeof(Object).IsAssignableFrom(type) ? SerializedFields.Blank(type, path[index], owner.transform) : SerializationRules.CreateInstance(type);
                }
                Set(value, path, index + 1, text, root, owner, add);
            }
            if (member is FieldInfo field)
            {
                field.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(target, value);
            }
        }

        /// <summary>`Path:Method`: the first component of that object with a method of that name.</summary>
        private static KeyValuePair<Object, MethodInfo> Listener(string text, GameObject root)
        {
            int colon = text.LastIndexOf(':');
            var path = text.Substring(0, colon).Trim();
            var name = text.Substring(colon + 1).Trim();
            var found = Find(root, path);
            foreach (var component in found.GetComponents<Component>())
            {
                var method = component.GetType().GetMethod(name, Flags);
                if (method != null)
                {
                    return new KeyValuePair<Object, MethodInfo>(component, method);
                }
            }
            throw new FormatException($"no component of '{path}' has a method '{name}'");
        }

        /// <summary>The object at a path of the prefab (`.` the root).</summary>
        private static Transform Find(GameObject root, string path)
        {
            return path == "." ? root.transform : root.transform.Find(path) ?? throw new FormatException($"no object '{path}' in the prefab");
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    return p;
                }
            }
            return null;
        }

        private static object Get(MemberInfo member, object target) => member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);

        private static object Parse(Type type, string text, string name, GameObject root, GameObject owner)
        {
            if (text == "null")
            {
                return null;
            }
            if (text == "_")
            {
                return typeof(Object).IsAssignableFrom(type) ? SerializedFields.Blank(type, name, owner.transform) : SerializationRules.CreateInstance(type);
            }
            if (text.StartsWith("[", StringComparison.Ordinal))
            {
                var isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                var element = type.IsArray ? type.GetElementType() : isList ? type.GetGenericArguments()[0] : throw new FormatException($"{type.Name} is no array or list");
                var items = Split(text.Substring(1, text.Length - 2));
                var array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Parse(element, items[i], name + i, root, owner), i);
                }
                if (!isList)
                {
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in array)
                {
                    list.Add(item);
                }
                return list;
            }
            if (type == typeof(string))
            {
                return Unquote(text);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            }
            if (text.StartsWith("#", StringComparison.Ordinal) && (type == typeof(Color) || type == typeof(Color32)))
            {
                var hex = text.Substring(1);
                var bytes = Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber)).ToList();
                var color32 = new Color32(bytes[0], bytes[1], bytes[2], bytes.Count > 3 ? bytes[3] : (byte)255);
                return type == typeof(Color) ? (object)(Color)color32 : color32;
            }
            if (text.StartsWith("(", StringComparison.Ordinal))
            {
                var parts = Split(text.Substring(1, text.Length - 2));
                var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == parts.Count)
                    ?? throw new FormatException($"{type.Name} has no constructor of {parts.Count} values");
                var parameters = ctor.GetParameters();
                return ctor.Invoke(parts.Select((p, i) => Parse(parameters[i].ParameterType, p, name, root, owner)).ToArray());
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var found = Find(root, text);
                if (type == typeof(GameObject) || type == typeof(Object))
                {
                    return found.gameObject;
                }
                return found.GetComponent(type) ?? throw new FormatException($"'{text}' has no {type.Name}");
            }
            throw new FormatException($"'{text}' is no value of {type.Name}");
        }

        private static string Unquote(string text)
        {
            if (text.Length < 2 || text[0] != '"' || text[text.Length - 1] != '"')
            {
                throw new FormatException($"{text} is no quoted text");
            }
            var sb = new StringBuilder();
            for (int i = 1; i < text.Length - 1; i++)
            {
                var c = text[i];
                if (c == '\\' && i + 1 < text.Length - 1)
                {
                    c = text[++i];
                    c = c == 'n' ? '\n' : c == 't' ? '\t' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Splits a list at the commas that stand outside brackets, parentheses and quotes.</summary>
        private static List<string> Split(string text)
        {
            var items = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (quoted)
                {
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == '[' || c == '(')
                {
                    depth++;
                }
                else if (c == ']' || c == ')')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    items.Add(text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            var last = text.Substring(start).Trim();
            if (last.Length > 0 || items.Count > 0)
            {
                items.Add(last);
            }
            return items;
        }
    }
}
