using System;
using System.Diagnostics;
using System.Threading;
using Common;
using MessagePack;
using MessagePack.Resolvers;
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
    /// Sets up what the program's start sets up before it talks to a server: the MessagePack
    /// options with Lz4Block, a timer factory and the message ids of this assembly.
    /// </summary>
    public static class TestHost
    {
        private class SystemTimerFactory : ITimerFactory
        {
            public Common.ITimer Create(TimerType type, string name = "", bool asyncTick = false) => new SystemTimer(name, asyncTick);
        }

        private static bool _booted;

        public static void Boot()
        {
            if (_booted)
                return;
            _booted = true;
            MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard
                .WithResolver(StandardResolver.Instance)
                .WithCompression(MessagePackCompression.Lz4Block);
            TimerFactory.Instance = new SystemTimerFactory();
            Singleton<Logger>.Instance.Start();
            Singleton<NetMessageManager>.Instance.Start(new[] { "Tests", "Models" });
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
        /// Runs the posted callbacks, as the game does every frame, until done says so.
        /// </summary>
        public static bool Pump(Func<bool> done, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Singleton<MessageLooper>.Instance.RunOnce();
                Thread.Sleep(5);
            }
            return true;
        }
    }
}
