using System;
using System.Collections.Generic;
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
    /// The server stand-in and the client, started once for all tests the way the program starts,
    /// and the frame loop.
    /// </summary>
    public static class TestHost
    {
        private static bool _booted;

        /// <summary>
        /// The server stand-in, running in this process on free ports.
        /// </summary>
        public static GameServerHost Server { get; private set; }

        /// <summary>
        /// The texts LiveStartup showed in its info hint while the game started.
        /// </summary>
        public static List<string> StartupHints { get; } = new List<string>();

        /// <summary>
        /// Starts the server stand-in, then the client through the Player host's steps, with the
        /// Resources that ship with it (the live config pointed at the server); the first resource
        /// request fails once, as a download error the start must get over. Frames run until the
        /// Lobby's login view is up and the client is connected.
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
            Server.FailResourceRequests = 1;

            var folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            // A folder left by an earlier run of the same process id holds its player prefs (e.g. views opened today).
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            CopyFolder(RepoPath("Assembly-CSharp/Resources"), Path.Combine(folder, "Resources"));
            var liveConfig = JObject.Parse(File.ReadAllText(Path.Combine(folder, "Resources/Live/LiveConfig.json")));
            liveConfig["ServerUrl"] = Server.LiveConfigUrl + "?platform={0}&os={1}&version={2}&device={3}";
            File.WriteAllText(Path.Combine(folder, "Resources/Live/LiveConfig.json"), liveConfig.ToString());

            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == UnityEngine.LogType.Exception)
                    EngineExceptions.Add(condition + "\n" + stackTrace);
            };
            Host.PlayerHost.Boot(Path.Combine(folder, "Resources"), Path.Combine(folder, "PersistentData"));
            var startup = UnityEngine.Object.FindObjectOfType<LiveStartup>();
            var infoHint = (UnityEngine.UI.Text)typeof(LiveStartup).GetField("_infoHint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(startup);
            Assert.True(Pump(() =>
            {
                if (startup != null && infoHint != null && !string.IsNullOrEmpty(infoHint.text) && !StartupHints.Contains(infoHint.text))
                    StartupHints.Add(infoHint.text);
                return UnityEngine.Object.FindObjectOfType<UIViewManager>() != null && UIViewManager.ViewIsShow(UILoginView.VIEW_NAME) && Singleton<NetClientServiceManager>.Instance.Connected;
            }, 30000));
            Singleton<NetMessageManager>.Instance.Start(new[] { "Tests" });
        }

        /// <summary>
        /// Waits until the client is connected to the game endpoint the live config names.
        /// </summary>
        public static void ConnectToGame()
        {
            Boot();
            Assert.True(Pump(() => Singleton<NetClientServiceManager>.Instance.Connected));
        }

        /// <summary>
        /// Registers and logs in as a guest from the login panel, takes the default role with a
        /// random name and waits for the lobby, once; the player the server made.
        /// </summary>
        public static Models.Player EnterGameAsGuest()
        {
            Boot();
            if (!UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME))
            {
                Login.LoginByGuest();
                Assert.True(Pump(() => UIViewManager.ViewIsShow(UITakeDefaultRoleView.VIEW_NAME)));
                var takeRole = UnityEngine.Object.FindObjectOfType<UITakeDefaultRoleView>();
                takeRole.OnClickRandomNickname();
                takeRole.OnClickTakeRole();
                Assert.True(Pump(() => UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            }
            return Singleton<PlayerManager>.Instance.MyPlayer;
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
        /// A path under the repository root (recorded at build time).
        /// </summary>
        public static string RepoPath(string relative)
        {
            var root = typeof(TestHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;
            return Path.GetFullPath(Path.Combine(root, relative));
        }

        /// <summary>
        /// The text of the newest hint on screen (the hint item last put on top of the views), null when none shows.
        /// </summary>
        public static string Hint
        {
            get
            {
                var item = UIViewManager.GetInstance().GetComponentsInChildren<UIHintItem>().LastOrDefault();
                return item == null ? null : ((UnityEngine.UI.Text)typeof(UIHintItem).GetField("m_TextUI", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item)).text;
            }
        }

        /// <summary>
        /// The exceptions the engine caught (and logged) since the last Pump checked them.
        /// </summary>
        private static readonly List<string> EngineExceptions = new List<string>();

        /// <summary>
        /// Runs frames, in which the game handles what was posted to it, until done says so; fails the test when
        /// the engine caught an exception in them (or in what the test called since the last pump).
        /// </summary>
        public static bool Pump(Func<bool> done, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                while (!done())
                {
                    if (watch.ElapsedMilliseconds > timeoutMs)
                        return false;
                    EngineHost.RunFrame(1f / 60);
                    Thread.Sleep(5);
                }
                return true;
            }
            finally
            {
                var caught = EngineExceptions.ToList();
                EngineExceptions.Clear();
                if (caught.Count > 0)
                    Assert.Fail("The engine caught: " + string.Join("\n", caught));
            }
        }
    }
}
