// Stand-in for Unity's PlayerPrefs: typed key/value preferences kept in PlayerPrefs.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Each value keeps its type (int, float or string): a getter of another type gives the default, as in Unity.
    /// Every change is written to the file at once; the file is read again when EngineHost.PersistentDataPath changes.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private sealed class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static readonly object s_Lock = new object();
        private static Store s_Store;
        private static string s_LoadedFrom;

        /// <summary>
        /// In Unity, preferences live in the platform's own store, such as the registry on Windows
        /// or a plist on macOS, not in a JSON file.
        /// </summary>
        private static string FilePath => Path.Combine(EngineHost.PersistentDataPath, FileName);

        private static Store Current
        {
            get
            {
                var path = FilePath;
                if (s_Store == null || s_LoadedFrom != path)
                {
                    s_LoadedFrom = path;
                    s_Store = null;
                    if (File.Exists(path))
                    {
                        try
                        {
                            s_Store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning($"PlayerPrefs: cannot read {path}: {e.Message}");
                        }
                    }
                    s_Store = s_Store ?? new Store();
                }
                return s_Store;
            }
        }

        public static void SetInt(string key, int value) => Set(s => { Remove(s, key); s.Ints[key] = value; });
        public static void SetFloat(string key, float value) => Set(s => { Remove(s, key); s.Floats[key] = value; });
        public static void SetString(string key, string value) => Set(s => { Remove(s, key); s.Strings[key] = value ?? string.Empty; });

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(s => s.Ints.TryGetValue(key, out var v) ? v : defaultValue);
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(s => s.Floats.TryGetValue(key, out var v) ? v : defaultValue);
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => Get(s => s.Strings.TryGetValue(key, out var v) ? v : defaultValue);

        /// <summary>Writes the file (changes are written at once anyway).</summary>
        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Store != null)
                {
                    Write(s_Store);
                }
            }
        }

        private static T Get<T>(Func<Store, T> read)
        {
            lock (s_Lock)
            {
                return read(Current);
            }
        }

        private static void Set(Action<Store> change)
        {
            lock (s_Lock)
            {
                var store = Current;
                change(store);
                // This stub writes after each Set. Unity keeps changes in memory and writes them
                // only on Save or when the application quits, so a crash there can lose them.
                Write(store);
            }
        }

        private static void Remove(Store s, string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            s.Ints.Remove(key);
            s.Floats.Remove(key);
            s.Strings.Remove(key);
        }

        private static void Write(Store store)
        {
            var path = FilePath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var temp = path + ".tmp";
                File.WriteAllText(temp, JsonConvert.SerializeObject(store, Formatting.Indented));
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Move(temp, path);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"PlayerPrefs: cannot write {path}: {e.Message}");
            }
        }
    }
}
