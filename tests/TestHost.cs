using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using MessagePack;
using System.IO;
using AppCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Server;
using UnityEngine;
using Network;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's singletons are process-wide, so every test runs in this one collection.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ClientCollection
    {
        public const string Name = "client";
    }

    [MessagePackObject]
    [NetMessage(60001)]
    public struct EchoMsg
    {
        [Key(0)] public string Text;
    }

    /// <summary>
    /// The client's start and the frame loop, for the tests.
    /// </summary>
    public static class TestHost
    {
        private static bool _booted;

        /// <summary>
        /// The server stand-in, running in this process on free ports.
        /// </summary>
        public static GameServerHost Server { get; private set; }

        /// <summary>
        /// Starts the server stand-in, then the client as the program does, with the Resources that
        /// ship with it (the live config pointed at the server), adds this assembly's messages and
        /// fetches the live config.
        /// </summary>
        public static void Boot()
        {
            if (_booted)
                return;
            _booted = true;
            var settings = JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(RepoPath("stubs/Server/settings.json")));
            settings.HttpPort = settings.GamePort = 0;
            Server = new GameServerHost(settings);
            Server.Start();

            var resources = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            CopyFolder(RepoPath("005_SkillEffects/Resources"), Path.Combine(resources, "Resources"));
            var liveConfig = JObject.Parse(File.ReadAllText(Path.Combine(resources, "Resources/Live/LiveConfig.json")));
            liveConfig["ServerUrl"] = Server.LiveConfigUrl + "?platform={0}&os={1}&version={2}&device={3}";
            File.WriteAllText(Path.Combine(resources, "Resources/Live/LiveConfig.json"), liveConfig.ToString());
            EngineHost.ResourcesPath = Path.Combine(resources, "Resources");
            EngineHost.PersistentDataPath = Path.Combine(resources, "PersistentData");

            foreach (var method in typeof(App).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    method.Invoke(null, null);
            }
            Singleton<App>.Instance.Start();
            Singleton<NetMessageManager>.Instance.Start(new[] { "Tests" });
            Singleton<LiveController>.Instance.Request();
            Assert.True(Pump(() => Singleton<LiveController>.Instance.ClientConfig != null));
        }

        private static bool _deferredStarted;

        /// <summary>
        /// The second phase of the start, reading the config tables that ship with the game.
        /// </summary>
        public static void DeferredStart()
        {
            Boot();
            if (_deferredStarted)
                return;
            _deferredStarted = true;
            AppCore.Common.ResourceLoader.Instance = new ShippedAssets();
            Singleton<App>.Instance.DeferredStart();
        }

        /// <summary>
        /// Connects the client to the game endpoint the live config names, as a fresh connection.
        /// </summary>
        public static void ConnectToGame()
        {
            var manager = Singleton<NetClientServiceManager>.Instance;
            if (manager.Service != null)
            {
                manager.Disconnect();
                Assert.True(Pump(() => manager.Service == null));
            }
            manager.Connect(Singleton<AgentManager>.Instance.CurrentUrl);
            Assert.True(Pump(() => manager.Connected));
        }

        private static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>
        /// Serves the game's assets from the folder the bundles are made of (text assets only).
        /// </summary>
        private class ShippedAssets : AppCore.Common.IResourceLoader
        {
            public event Action<string> OnAssetBundleUnload;

            public T Load<T>(string assetPath, out string assetBundleName) where T : UnityEngine.Object
            {
                return Load(assetPath, typeof(T), out assetBundleName) as T;
            }

            public UnityEngine.Object Load(string assetPath, Type typeInfo, out string assetBundleName)
            {
                assetBundleName = "config";
                var path = RepoPath("005_SkillEffects/Assets/Resource/" + assetPath + ".json");
                return typeInfo == typeof(TextAsset) && File.Exists(path) ? new TextAsset(File.ReadAllText(path)) : null;
            }
        }

        /// <summary>
        /// A path under the repository root, found above the test's output folder.
        /// </summary>
        public static string RepoPath(string relative)
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir.FullName, "005_SkillEffects")))
                dir = dir.Parent;
            return System.IO.Path.Combine(dir.FullName, relative);
        }

        /// <summary>
        /// Reads the config tables that ship with the game; a define file of the tests' own is empty.
        /// </summary>
        public class ShippedConfigLoader : IConfigLoader
        {
            public string Load(string file)
            {
                var path = RepoPath("005_SkillEffects/Assets/Resource/Config/" + file);
                return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : file.StartsWith("Test") ? "{}" : null;
            }
        }

        /// <summary>
        /// Runs frames, in which the game handles what was posted to it, until done says so.
        /// </summary>
        public static bool Pump(Func<bool> done, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                EngineHost.RunFrame(1f / 60);
                Thread.Sleep(5);
            }
            return true;
        }
    }
}
