// Stand-in for the Unity player: sets the folders, runs the game's [RuntimeInitializeOnLoadMethod] methods, creates the first scene's object (LiveStartup) and pumps frames until the game quits or Ctrl+C.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Boots the game the way the player starts it, then steps frames until quit or Ctrl+C.
    /// </summary>
    public static class PlayerHost
    {
        /// <summary>
        /// Starts the game as the player does, up to its first frame.
        /// </summary>
        public static void Boot(string resourcesPath, string persistentDataPath)
        {
            EngineHost.ResourcesPath = resourcesPath;
            EngineHost.PersistentDataPath = persistentDataPath;
            // The phone's pictures folder sits beside the persistent data.
            EngineHost.PicturesPath = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(persistentDataPath), "Pictures")).FullName;
            EngineHost.Platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

            var methods = new[] { typeof(AppCore.App).Assembly, typeof(LiveStartup).Assembly }
                .SelectMany(assembly => assembly.GetTypes())
                .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(method => (method, attribute: method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(m => m.attribute != null)
                .ToList();
            // Every load type other than AfterSceneLoad runs here in reflection order, unlike
            // Unity, which runs SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen
            // and BeforeSceneLoad in that order.
            foreach (var (method, attribute) in methods.Where(m => m.attribute.loadType != RuntimeInitializeLoadType.AfterSceneLoad))
                method.Invoke(null, null);

            new GameObject("LiveStartup").AddComponent<LiveStartup>();

            foreach (var (method, attribute) in methods.Where(m => m.attribute.loadType == RuntimeInitializeLoadType.AfterSceneLoad))
                method.Invoke(null, null);
        }

        public static void Main(string[] args)
        {
            Boot(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(AppContext.BaseDirectory, "PersistentData"));

            var stop = false;
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };
            var watch = Stopwatch.StartNew();
            while (!stop && !EngineHost.HasQuit)
            {
                var frameRate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                var frameStart = watch.Elapsed;
                EngineHost.RunFrame(1f / frameRate);
                var rest = TimeSpan.FromSeconds(1.0 / frameRate) - (watch.Elapsed - frameStart);
                if (rest > TimeSpan.Zero)
                    Thread.Sleep(rest);
            }
            EngineHost.Shutdown();
        }
    }
}
