// Stand-in for Unity's AssetBundle: a bundle is a zip archive whose entry names are the asset paths; also the asset loader shared with Resources (.prefab text files, TextAssets, blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A loaded bundle. Its name is the bundle file's name (for a file named "__data" in Caching's layout
    /// cache/&lt;bundle&gt;/&lt;hash&gt;/__data, the &lt;bundle&gt; folder's name; for a download, the URL's last part).
    /// Like Unity, two bundles of the same name cannot be loaded at once (the second load gives null and an error),
    /// GetAllAssetNames gives the entry paths in lower case, and LoadAsset takes a full path (any case) or a file name
    /// with or without extension. Loading the same asset twice gives the same object until Unload(true) destroys it.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        private static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

        private readonly byte[] m_Data;
        private readonly List<string> m_Entries = new List<string>();
        private readonly Dictionary<string, Object> m_LoadedAssets = new Dictionary<string, Object>(StringComparer.Ordinal);

        private AssetBundle(string bundleName, byte[] data, List<string> entries)
        {
            name = bundleName;
            m_Data = data;
            m_Entries = entries;
        }

        // ---- loading a bundle ----

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0u, 0ul);

        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path, crc, 0ul);

        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError($"Unable to open archive file: {path}");
                return null;
            }
            byte[] data = File.ReadAllBytes(path);
            if (offset > 0)
            {
                if (offset >= (ulong)data.Length)
                {
                    Debug.LogError($"Unable to open archive file: {path}");
                    return null;
                }
                var rest = new byte[data.Length - (int)offset];
                Buffer.BlockCopy(data, (int)offset, rest, 0, rest.Length);
                data = rest;
            }
            return Open(BundleNameOfFile(path), data, crc, path);
        }

        public static AssetBundle LoadFromMemory(byte[] binary) => LoadFromMemory(binary, 0u);

        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => Open("memory", binary, crc, "memory");

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles()
        {
            s_Loaded.RemoveAll(b => b.m_Destroyed);
            return s_Loaded.ToArray();
        }

        /// <summary>The bundle's name for a file path: see the class comment.</summary>
        internal static string BundleNameOfFile(string path)
        {
            string file = Path.GetFileName(path);
            if (file == Caching.DataFileName)
            {
                var hashDir = Path.GetDirectoryName(path);
                var bundleDir = string.IsNullOrEmpty(hashDir) ? null : Path.GetDirectoryName(hashDir);
                if (!string.IsNullOrEmpty(bundleDir))
                {
                    return Path.GetFileName(bundleDir);
                }
            }
            return file;
        }

        /// <summary>Opens a bundle from its bytes (a zip archive); a non-zero crc must equal the CRC-32 of the bytes.</summary>
        internal static AssetBundle Open(string bundleName, byte[] data, uint crc, string source)
        {
            if (crc != 0u)
            {
                uint actual = Crc32.Compute(data);
                if (actual != crc)
                {
                    Debug.LogError($"CRC Mismatch. Provided {crc}, calculated {actual} from data. Will not load AssetBundle '{source}'");
                    return null;
                }
            }
            foreach (var loaded in GetAllLoadedAssetBundles())
            {
                if (loaded.name == bundleName)
                {
                    Debug.LogError($"The AssetBundle '{source}' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            }
            var entries = new List<string>();
            try
            {
                using (var archive = new ZipArchive(new MemoryStream(data, false), ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var entryName = entry.FullName.Replace('\\', '/');
                        if (!entryName.EndsWith("/", StringComparison.Ordinal))
                        {
                            entries.Add(entryName);
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError($"Failed to decompress data for the AssetBundle '{source}'.");
                return null;
            }
            var bundle = new AssetBundle(bundleName, data, entries);
            s_Loaded.Add(bundle);
            return bundle;
        }

        // ---- what a bundle holds ----

        public string[] GetAllAssetNames()
        {
            var names = new string[m_Entries.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = m_Entries[i].ToLowerInvariant();
            }
            return names;
        }

        public bool Contains(string name) => FindEntry(name) != null;

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed)
            {
                return null;
            }
            if (name == null)
            {
                throw new NullReferenceException("The input asset name cannot be null.");
            }
            if (type == null)
            {
                throw new NullReferenceException("The input type cannot be null.");
            }
            var entry = FindEntry(name);
            if (entry == null)
            {
                return null;
            }
            var key = entry + "|" + type.AssemblyQualifiedName;
            if (m_LoadedAssets.TryGetValue(key, out var cached) && cached != null)
            {
                return cached;
            }
            // A prefab is one template whatever type is asked: a component type gives that component of it.
            Object asset;
            if (AssetLoading.IsPrefab(entry))
            {
                if (!AssetLoading.PrefabCanGive(type))
                {
                    return null;
                }
                var prefabKey = entry + "|prefab";
                if (!(m_LoadedAssets.TryGetValue(prefabKey, out var template) && template != null))
                {
                    template = AssetLoading.CreatePrefab(ReadEntry(entry), Path.GetFileNameWithoutExtension(entry));
                    m_LoadedAssets[prefabKey] = template;
                }
                asset = AssetLoading.FromPrefab((GameObject)template, type);
            }
            else
            {
                asset = AssetLoading.Load(ReadEntry(entry), entry, type);
            }
            if (asset != null)
            {
                m_LoadedAssets[key] = asset;
            }
            return asset;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var entry in m_Entries)
            {
                if (LoadAsset(entry, typeof(T)) is T asset)
                {
                    list.Add(asset);
                }
            }
            return list.ToArray();
        }

        public Object[] LoadAllAssets() => LoadAllAssets<Object>();

        /// <summary>Unloads the bundle (it then equals null); with true, the assets loaded from it are destroyed too (their instances stay).</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (m_Destroyed)
            {
                return;
            }
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in m_LoadedAssets.Values)
                {
                    // Components go with their prefab template.
                    if (asset != null && !(asset is Component))
                    {
                        asset.DestroyNow();
                    }
                }
            }
            m_LoadedAssets.Clear();
            s_Loaded.Remove(this);
            m_Destroyed = true;
        }

        internal override void DestroyNow() => Unload(false);

        private string FindEntry(string name)
        {
            var wanted = name.Replace('\\', '/');
            foreach (var entry in m_Entries)
            {
                if (string.Equals(entry, wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            foreach (var entry in m_Entries)
            {
                var file = Path.GetFileName(entry);
                if (string.Equals(file, wanted, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(file), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }

        private byte[] ReadEntry(string entryName)
        {
            using (var archive = new ZipArchive(new MemoryStream(m_Data, false), ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    if (entry.FullName.Replace('\\', '/') == entryName)
                    {
                        using (var stream = entry.Open())
                        using (var copy = new MemoryStream())
                        {
                            stream.CopyTo(copy);
                            return copy.ToArray();
                        }
                    }
                }
            }
            return new byte[0];
        }
    }

    /// <summary>
    /// Turns an asset file's bytes into the asked type, for bundles and for Resources (AssetFiles.LoadOther):
    /// - a .prefab is a text file in the prefab format (PrefabReader: the root's components, children to any depth with
    ///   their components, and their serialized values). It loads as a prefab template (GameObject.m_IsAsset: no
    ///   lifecycle messages, not in the scene) named after the file; Instantiate gives live copies.
    ///   Asked for a component type, it gives that component of the template.
    /// - text files (.json, .txt, ...) give a TextAsset;
    /// - anything else gives a blank placeholder of the asked type (for Object or an abstract type, of the type that
    ///   file kind loads as in Unity, e.g. Texture2D for .png, when the stand-in has it).
    /// </summary>
    internal static class AssetLoading
    {
        private static readonly Dictionary<string, Type> s_TypesByName = new Dictionary<string, Type>(StringComparer.Ordinal);

        private static readonly Dictionary<string, string> s_MainTypeOfExtension = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".png", "UnityEngine.Texture2D" }, { ".jpg", "UnityEngine.Texture2D" }, { ".jpeg", "UnityEngine.Texture2D" },
            { ".tga", "UnityEngine.Texture2D" }, { ".psd", "UnityEngine.Texture2D" }, { ".bmp", "UnityEngine.Texture2D" },
            { ".mat", "UnityEngine.Material" }, { ".shader", "UnityEngine.Shader" },
            { ".wav", "UnityEngine.AudioClip" }, { ".mp3", "UnityEngine.AudioClip" }, { ".ogg", "UnityEngine.AudioClip" },
            { ".anim", "UnityEngine.AnimationClip" }, { ".ttf", "UnityEngine.Font" }, { ".otf", "UnityEngine.Font" },
            { ".spriteatlas", "UnityEngine.U2D.SpriteAtlas" }, { ".mp4", "UnityEngine.Video.VideoClip" },
        };

        internal static bool PrefabCanGive(Type type) => type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);

        internal static bool IsPrefab(string path) => string.Equals(Path.GetExtension(path), ".prefab", StringComparison.OrdinalIgnoreCase);

        /// <summary>The Resources hook: a file under the Resources folder.</summary>
        internal static Object LoadFile(string file, Type type) => Load(File.ReadAllBytes(file), file, type);

        internal static Object Load(byte[] bytes, string path, Type type)
        {
            type = type ?? typeof(Object);
            string assetName = Path.GetFileNameWithoutExtension(path);
            Object asset;
            if (IsPrefab(path))
            {
                if (!PrefabCanGive(type))
                {
                    return null;
                }
                var template = CreatePrefab(bytes, assetName);
                asset = FromPrefab(template, type);
                if (asset == null)
                {
                    template.DestroyNow();
                }
                return asset;
            }
            if (AssetFiles.TextExtensions.Contains(Path.GetExtension(path)))
            {
                if (!type.IsAssignableFrom(typeof(TextAsset)))
                {
                    return null;
                }
                asset = new TextAsset(bytes);
            }
            else
            {
                asset = Placeholder(type, Path.GetExtension(path));
                if (asset == null)
                {
                    return null;
                }
            }
            asset.name = assetName;
            return asset;
        }

        /// <summary>The template itself, or its component of the asked type (null when it has none).</summary>
        internal static Object FromPrefab(GameObject template, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                return template;
            }
            return template.GetComponent(type);
        }

        internal static GameObject CreatePrefab(byte[] bytes, string name) => PrefabReader.Read(new TextAsset(bytes).text, name);

        /// <summary>A Component subclass by full name, then by simple name, in the loaded assemblies (null when none).</summary>
        internal static Type FindComponentType(string typeName)
        {
            lock (s_TypesByName)
            {
                if (s_TypesByName.TryGetValue(typeName, out var cached))
                {
                    return cached;
                }
            }
            Type found = null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                var t = assembly.GetType(typeName, false);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                {
                    found = t;
                    break;
                }
            }
            if (found == null)
            {
                foreach (var assembly in assemblies)
                {
                    foreach (var t in TypesOf(assembly))
                    {
                        if (t.Name == typeName && typeof(Component).IsAssignableFrom(t) && !t.IsGenericTypeDefinition)
                        {
                            found = t;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
            }
            if (found != null)
            {
                lock (s_TypesByName)
                {
                    s_TypesByName[typeName] = found;
                }
            }
            return found;
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        private static Object Placeholder(Type type, string extension)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            if (type.IsAbstract || type == typeof(Object))
            {
                Type main = null;
                if (s_MainTypeOfExtension.TryGetValue(extension ?? string.Empty, out var mainName))
                {
                    main = typeof(Object).Assembly.GetType(mainName, false);
                }
                if (main == null || !type.IsAssignableFrom(main) || main.IsAbstract)
                {
                    return type == typeof(Object) ? new Object() : null;
                }
                type = main;
            }
            try
            {
                return (Object)SerializationRules.CreateInstance(type);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"No placeholder for {type.Name}: {e.Message}");
                return null;
            }
        }
    }

    /// <summary>CRC-32 (IEEE 802.3, as zlib's crc32) of a bundle file's bytes: what a bundle's crc is checked against.</summary>
    internal static class Crc32
    {
        private static readonly uint[] s_Table = BuildTable();

        private static uint[] BuildTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        internal static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (var b in data)
            {
                crc = s_Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
