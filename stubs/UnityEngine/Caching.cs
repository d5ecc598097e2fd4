// Stand-in for Unity's Caching and Cache: downloaded asset bundles are kept in a folder, as cache/<bundle name>/<hash>/__data.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>One cache folder (Caching.AddCache makes one for a folder that exists).</summary>
    public struct Cache : IEquatable<Cache>
    {
        private readonly string m_Path;

        internal Cache(string path)
        {
            m_Path = path;
        }

        public string path => m_Path;
        public bool valid => !string.IsNullOrEmpty(m_Path);
        public bool ready => valid;
        public bool readOnly { get; set; }

        public bool ClearCache()
        {
            if (valid && Directory.Exists(m_Path))
            {
                foreach (var dir in Directory.GetDirectories(m_Path))
                {
                    Directory.Delete(dir, true);
                }
                foreach (var file in Directory.GetFiles(m_Path))
                {
                    File.Delete(file);
                }
            }
            return true;
        }

        public bool Equals(Cache other) => string.Equals(m_Path, other.m_Path, StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is Cache other && Equals(other);
        public override int GetHashCode() => m_Path?.GetHashCode() ?? 0;
        public static bool operator ==(Cache a, Cache b) => a.Equals(b);
        public static bool operator !=(Cache a, Cache b) => !a.Equals(b);
    }

    /// <summary>
    /// Thread-safe (downloads use it from the background). The default cache is the folder "UnityCache" under Application.persistentDataPath (EngineHost.PersistentDataPath),
    /// made on first use. A host may point the writing cache elsewhere with Unity's own calls:
    /// <c>Caching.currentCacheForWriting = Caching.AddCache(folder)</c>. GetAllCachePaths lists the writing cache first,
    /// then the other caches. A bundle downloaded with a hash (UnityWebRequestAssetBundle.GetAssetBundle(url, hash, crc))
    /// is written to &lt;writing cache&gt;/&lt;bundle name&gt;/&lt;hash&gt;/__data, and a later request for the same
    /// name and hash reads it from there without a download.
    /// </summary>
    public static class Caching
    {
        internal const string DataFileName = "__data";

        private static readonly List<Cache> s_Caches = new List<Cache>();
        private static Cache s_Writing;
        private static string s_DefaultFolder;

        public static bool ready => true;

        public static Cache currentCacheForWriting
        {
            get
            {
                EnsureDefault();
                return s_Writing;
            }
            set
            {
                EnsureDefault();
                if (!value.valid)
                {
                    throw new ArgumentException("Cache is not valid.");
                }
                lock (s_Caches)
                {
                    if (!s_Caches.Contains(value))
                    {
                        s_Caches.Add(value);
                    }
                    s_Writing = value;
                }
            }
        }

        public static Cache AddCache(string cachePath)
        {
            if (string.IsNullOrEmpty(cachePath))
            {
                throw new ArgumentNullException(nameof(cachePath));
            }
            if (!Directory.Exists(cachePath))
            {
                throw new ArgumentException("Cache path '" + cachePath + "' doesn't exist.");
            }
            var cache = new Cache(Path.GetFullPath(cachePath));
            lock (s_Caches)
            {
                EnsureDefault();
                if (!s_Caches.Contains(cache))
                {
                    s_Caches.Add(cache);
                }
            }
            return cache;
        }

        public static void GetAllCachePaths(List<string> cachePaths)
        {
            if (cachePaths == null)
            {
                throw new ArgumentNullException(nameof(cachePaths));
            }
            lock (s_Caches)
            {
                EnsureDefault();
                cachePaths.Clear();
                cachePaths.Add(s_Writing.path);
                foreach (var cache in s_Caches)
                {
                    if (cache != s_Writing)
                    {
                        cachePaths.Add(cache.path);
                    }
                }
            }
        }

        public static bool ClearCache()
        {
            EnsureDefault();
            foreach (var cache in s_Caches)
            {
                cache.ClearCache();
            }
            return true;
        }

        public static bool IsVersionCached(string url, Hash128 hash) => FindCachedFile(BundleNameOfUrl(url), hash) != null;

        public static bool IsVersionCached(CachedAssetBundle cachedBundle) => FindCachedFile(cachedBundle.name, cachedBundle.hash) != null;

        // ---- used by the web requests ----

        /// <summary>The bundle name a URL gives: its path's last part, without query.</summary>
        internal static string BundleNameOfUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            string path = url;
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                path = uri.AbsolutePath;
            }
            else
            {
                int q = path.IndexOfAny(new[] { '?', '#' });
                if (q >= 0)
                {
                    path = path.Substring(0, q);
                }
            }
            return Uri.UnescapeDataString(path.TrimEnd('/').Substring(path.TrimEnd('/').LastIndexOf('/') + 1));
        }

        /// <summary>The __data file of that bundle version in any cache, or null.</summary>
        internal static string FindCachedFile(string bundleName, Hash128 hash)
        {
            foreach (var dir in VersionFolders(bundleName, hash))
            {
                var file = Path.Combine(dir, DataFileName);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>Writes a downloaded bundle version to the writing cache; gives the file's path.</summary>
        internal static string Store(string bundleName, Hash128 hash, byte[] data)
        {
            string writing;
            lock (s_Caches)
            {
                EnsureDefault();
                writing = s_Writing.path;
            }
            var dir = Path.Combine(writing, bundleName, hash.ToString());
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, DataFileName);
            var temp = file + ".tmp" + Guid.NewGuid().ToString("N");
            File.WriteAllBytes(temp, data);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Move(temp, file);
            return file;
        }

        private static IEnumerable<string> VersionFolders(string bundleName, Hash128 hash)
        {
            EnsureDefault();
            var result = new List<string>();
            if (string.IsNullOrEmpty(bundleName))
            {
                return result;
            }
            foreach (var path in AllPaths())
            {
                var dir = Path.Combine(path, bundleName, hash.ToString());
                if (Directory.Exists(dir))
                {
                    result.Add(dir);
                }
            }
            return result;
        }

        private static List<string> AllPaths()
        {
            var paths = new List<string>();
            GetAllCachePaths(paths);
            return paths;
        }

        /// <summary>The default cache follows EngineHost.PersistentDataPath until the host adds its own.</summary>
        private static void EnsureDefault()
        {
            lock (s_Caches)
            {
                EnsureDefaultLocked();
            }
        }

        private static void EnsureDefaultLocked()
        {
            var folder = Path.GetFullPath(Path.Combine(EngineHost.PersistentDataPath, "UnityCache"));
            if (s_Caches.Count > 0 && s_DefaultFolder == folder)
            {
                return;
            }
            Directory.CreateDirectory(folder);
            var cache = new Cache(folder);
            bool writingWasDefault = s_Caches.Count == 0 || s_Writing == s_Caches[0];
            if (s_Caches.Count == 0)
            {
                s_Caches.Add(cache);
            }
            else
            {
                s_Caches[0] = cache;
            }
            s_DefaultFolder = folder;
            if (writingWasDefault)
            {
                s_Writing = cache;
            }
        }
    }

    /// <summary>A bundle name with a version hash (for Caching and UnityWebRequestAssetBundle).</summary>
    public struct CachedAssetBundle
    {
        public CachedAssetBundle(string name, Hash128 hash)
        {
            this.name = name;
            this.hash = hash;
        }

        public string name { get; set; }
        public Hash128 hash { get; set; }
    }
}
