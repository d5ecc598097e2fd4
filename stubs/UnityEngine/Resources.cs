// Stand-in for Unity's Resources, ResourceRequest and TextAsset: assets are read from the files under EngineHost.ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public byte[] bytes => (byte[])m_Bytes.Clone();

        /// <summary>The bytes as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public override string ToString() => text;
    }

    /// <summary>
    /// Load(path) looks for a file named path plus any extension under EngineHost.ResourcesPath ('/' or '\' separate
    /// folders; names match exactly first, then ignoring case). Repeated loads of a path give the same object until it
    /// is destroyed.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, string, Type), Object> s_Cache = new Dictionary<(string, string, Type), Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var type = systemTypeInstance ?? typeof(Object);
            var key = (EngineHost.ResourcesPath, path.Replace('\\', '/'), type);
            if (s_Cache.TryGetValue(key, out var cached) && cached != null)
            {
                return cached;
            }
            foreach (var file in FindFiles(path))
            {
                var asset = AssetFiles.Load(file, type);
                if (asset != null)
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    s_Cache[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

        /// <summary>Done in the next frame (EngineHost.RunFrame), when completed is raised.</summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest(path, type);
            EngineHost.AddAsyncOperation(request);
            return request;
        }

        /// <summary>The files under the Resources folder whose name without extension is the path's last part.</summary>
        private static List<string> FindFiles(string path)
        {
            var result = new List<string>();
            var root = EngineHost.ResourcesPath;
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                return result;
            }
            var parts = path.Replace('\\', '/').Trim('/').Split('/');
            var dir = root;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                dir = FindEntry(Directory.GetDirectories(dir), parts[i], Path.GetFileName);
            }
            if (dir == null)
            {
                return result;
            }
            var name = parts[parts.Length - 1];
            var files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (var file in files)
                {
                    if (!file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)
                        && string.Equals(Path.GetFileNameWithoutExtension(file), name, comparison))
                    {
                        result.Add(file);
                    }
                }
                if (result.Count > 0)
                {
                    break;
                }
            }
            return result;
        }

        private static string FindEntry(string[] entries, string name, Func<string, string> getName)
        {
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (var entry in entries)
                {
                    if (string.Equals(getName(entry), name, comparison))
                    {
                        return entry;
                    }
                }
            }
            return null;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly string m_Path;
        private readonly Type m_Type;
        private bool m_Loaded;
        private Object m_Asset;

        internal ResourceRequest(string path, Type type)
        {
            m_Path = path;
            m_Type = type;
        }

        /// <summary>Like Unity, reading it before the request is done loads the asset at once.</summary>
        public Object asset
        {
            get
            {
                EnsureLoaded();
                return m_Asset;
            }
        }

        internal override bool Poll()
        {
            EnsureLoaded();
            return true;
        }

        private void EnsureLoaded()
        {
            if (!m_Loaded)
            {
                m_Loaded = true;
                m_Asset = Resources.Load(m_Path, m_Type);
            }
        }
    }

    /// <summary>
    /// Turns an asset file into the asked type: .txt/.json/.bytes/.xml/.csv/.html/.yaml give a TextAsset (when the
    /// asked type accepts one). Other kinds (prefabs, sprites, audio...) go to the LoadOther hook, which the UI/prefab
    /// part of this stand-in sets; without it they load as null.
    /// </summary>
    internal static class AssetFiles
    {
        internal static readonly HashSet<string> TextExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt",
        };

        /// <summary>(file path, asked type) to an asset, or null when the file is not of that kind.</summary>
        internal static Func<string, Type, Object> LoadOther = AssetLoading.LoadFile; // AssetBundle.cs: .prefab templates and blank placeholders

        internal static Object Load(string file, Type type)
        {
            if (TextExtensions.Contains(Path.GetExtension(file)) && type.IsAssignableFrom(typeof(TextAsset)))
            {
                return new TextAsset(File.ReadAllBytes(file));
            }
            return LoadOther?.Invoke(file, type);
        }
    }
}
