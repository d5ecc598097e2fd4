using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using MessagePack;
using AppCore;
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
        /// Starts the client as the program does, with the Resources that ship with it, then
        /// adds this assembly's messages.
        /// </summary>
        public static void Boot()
        {
            if (_booted)
                return;
            _booted = true;
            EngineHost.ResourcesPath = RepoPath("005_SkillEffects/Resources");
            EngineHost.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            foreach (var method in typeof(App).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    method.Invoke(null, null);
            }
            Singleton<App>.Instance.Start();
            Singleton<NetMessageManager>.Instance.Start(new[] { "Tests" });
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
