/*
 * Tests that switch the client's login platform while it runs and check how the login flow behaves
 * on each. A private helper builds the new platform from its config entry, hands it the old
 * platform's login listeners and starts it. Each test then hooks its own handler to that
 * platform's OnLogin, forces a new login by dropping the connection or logging out, and pumps the
 * client until the lobby shows or an error code arrives. Both tests switch back to the default
 * platform in a finally block, so the tests that share the client afterwards start from it.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using Common;
using IGG.SDK;
using Models;
using Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, never in parallel, which matters here
    /// because every test drives the same client singletons.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class PlatformTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Boot runs before every test in this class.
        /// </summary>
        public PlatformTests() => TestHost.Boot();

        /// <summary>
        /// Switches the platform while the process runs, as PlatformManager allows: the current one stops, the new
        /// one is made from Live/Platforms as PlatformManager.Start makes it, takes over the login listeners of the
        /// old one (Main's, subscribed once at the lobby's start) and starts.
        /// </summary>
        private static IPlatform Switch(int id)
        {
            var manager = Singleton<PlatformManager>.Instance;
            // The config text maps platform ids to JSON objects; an id that is missing from it
            // throws KeyNotFoundException here.
            var json = JsonConvert.DeserializeObject<Dictionary<int, JObject>>(Resources.Load<TextAsset>("Live/Platforms").text)[id];
            // The type name is "AppCore." plus the entry's TypeName. An unknown name yields null,
            // and CreateInstance below then throws, so the platform class needs a constructor
            // taking (int, JObject).
            var type = typeof(DefaultPlatform).Assembly.GetType("AppCore." + (string)json["TypeName"]);
            manager.Stop();
            Singleton<LiveController>.Instance.Config.PlatformId = id;
            var platform = (IPlatform)System.Activator.CreateInstance(type, id, json);
            // The listeners are copied before Init, so handlers attached earlier still hear the
            // new platform's first login. Callers add their own handlers with += on the returned
            // platform.
            platform.OnLogin = manager.CurrentPlatform.OnLogin;
            manager.CurrentPlatform = platform;
            platform.Init();
            return platform;
        }

        [Fact]
        public void OnInternalAndTouTiaoTheLastAccountLogsInAgainAndEnters()
        {
            var guest = TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            try
            {
                foreach (var id in new[] { PlatformId.Internal, PlatformId.TouTiao })
                {
                    var logins = 0;
                    // Only successful logins (code 0) are counted. The wait below needs exactly
                    // one, so a second login would keep the condition false.
                    Switch(id).OnLogin += (platform, code) => logins += code == 0 ? 1 : 0;
                    // Dropping the connection makes the client log in again, this time through the
                    // newly current platform; the test expects the same guest user back in the
                    // lobby.
                    Singleton<NetClientServiceManager>.Instance.Disconnect();
                    Assert.True(TestHost.Pump(() => logins == 1 && auth.IsLogined && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
                    Assert.Equal(guest.UserId, Singleton<PlayerManager>.Instance.MyPlayer.UserId);
                }
                // Checked after the loop: starting TouTiao must have left this init call in the
                // analytics stub's record.
                Assert.Contains("init(0, TouTiao)", PhoneAnalytics.Calls);
            }
            finally
            {
                // Runs even if an assertion fails, so the default platform is restored for the
                // other tests.
                Switch(PlatformId.Default);
            }
        }

        [Fact]
        public void AHallStartIsRefusedWithoutItsArgumentAndWithItTheOpenidEnters()
        {
            TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            // Saved so the finally block can log back in as this guest once the default platform
            // is restored.
            var (account, password) = (auth.Account, auth.Password);
            var codes = new List<int>();
            try
            {
                // With only the program name on the command line, the hall platform has no start
                // argument, and the test expects the login to fail with InvalidArgument.
                QQGameHallOpenParams.CommandLine = () => new[] { "Player" };
                Switch(PlatformId.QQGameHall).OnLogin += (platform, code) => codes.Add(code);
                auth.Logout(false, true);
                Assert.True(TestHost.Pump(() => codes.Contains(Server.ServerErrorCode.InvalidArgument)));
                Assert.False(auth.IsLogined);

                // The hall starts the game again, with its argument; the login view's next try takes it.
                QQGameHallOpenParams.CommandLine = () => new[] { "Player", "ID=HALLOPENID1,Key=HALLKEY,PROCPARA=hall" };
                Switch(PlatformId.QQGameHall);
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UITakeDefaultRoleView.VIEW_NAME)));
                var takeRole = Object.FindObjectOfType<UITakeDefaultRoleView>();
                takeRole.OnClickRandomNickname();
                takeRole.OnClickTakeRole();
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
                Assert.Equal("HALLOPENID1", auth.Account);
                Assert.True(TestHost.Server.WithState(s => s.AccountsByName["HALLOPENID1"].IsHallAccount));
            }
            finally
            {
                QQGameHallOpenParams.CommandLine = System.Environment.GetCommandLineArgs;
                Switch(PlatformId.Default);
                auth.Logout(false, true);
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILoginView.VIEW_NAME) && Singleton<NetClientServiceManager>.Instance.Connected));
                // Login returns 0 when the request is accepted; the lobby check below confirms
                // that the guest got back in.
                Assert.Equal(0, Singleton<PlatformManager>.Instance.CurrentPlatform.Login(AccountType.Default, account, password));
                Assert.True(TestHost.Pump(() => auth.IsLogined && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            }
        }
    }
}
