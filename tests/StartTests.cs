using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Network;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class StartTests
    {
        public StartTests() => TestHost.Boot();

        private static T Field<T>(object view, string name) where T : class
        {
            return view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view) as T;
        }

        /// <summary>
        /// A second first-scene object, started against the server's changed live config.
        /// </summary>
        private static LiveStartup StartAgain()
        {
            var startup = new GameObject("LiveStartup").AddComponent<LiveStartup>();
            Assert.True(TestHost.Pump(() => Singleton<LiveController>.Instance.ClientConfig.IsRunning == TestHost.Server.ClientConfig.IsRunning));
            return startup;
        }

        [Fact]
        public void StartUpDownloadsTheResourcesAfterAnErrorAndOpensTheLobbyLogin()
        {
            Assert.Contains("500", Assert.Single(TestHost.StartupHints));
            Assert.True(TestHost.Server.BundleDownloads > 0);
            Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
            Assert.NotNull(Singleton<DefineManager>.Instance.GetDefine<PropsSkillDefine>("ZhaDanSkillLv1"));
        }

        [Fact]
        public void MaintenanceShowsTheNoticeAndGoesNoFurther()
        {
            TestHost.Server.ClientConfig.IsRunning = false;
            var downloads = TestHost.Server.ManifestDownloads;
            try
            {
                var startup = StartAgain();
                var hint = Field<Text>(startup, "_infoHint");
                Assert.True(TestHost.Pump(() => hint.text == TestHost.Server.ClientConfig.MaintainNotice));
                Assert.Equal(downloads, TestHost.Server.ManifestDownloads);
                Object.Destroy(startup.gameObject);
            }
            finally
            {
                TestHost.Server.ClientConfig.IsRunning = true;
                Singleton<LiveController>.Instance.Request();
                TestHost.Pump(() => Singleton<LiveController>.Instance.ClientConfig.IsRunning);
            }
        }

        [Fact]
        public void ANewerVersionOnAPhoneShowsTheUpgradeDialog()
        {
            var version = TestHost.Server.ClientConfig.Version;
            TestHost.Server.ClientConfig.Version = "9.9.9";
            EngineHost.Platform = RuntimePlatform.IPhonePlayer;
            try
            {
                var startup = StartAgain();
                var lastVersion = Field<Text>(startup, "_upgradeLastVersion");
                Assert.True(TestHost.Pump(() => lastVersion.text.Contains("9.9.9")));
                Assert.True(Field<GameObject>(startup, "_upgradeDialog").activeSelf);
                Object.Destroy(startup.gameObject);
            }
            finally
            {
                EngineHost.Platform = RuntimePlatform.LinuxPlayer;
                TestHost.Server.ClientConfig.Version = version;
            }
        }

        [Fact]
        public void AGuestRegistersTakesTheDefaultRoleAndEntersTheLobby()
        {
            var player = TestHost.EnterGameAsGuest();
            Assert.False(string.IsNullOrEmpty(player.NickName));
            Assert.True(Singleton<AuthController>.Instance.IsLogined);
            Assert.True(UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME));
        }

        private static void Type(object view, string field, string text)
        {
            Field<InputField>(view, field).text = text;
        }

        [Fact]
        public void APhoneAccountRegistersWithItsSmsCodeVerifiesItsRealNameAndEnters()
        {
            var guest = TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            auth.Logout(false, true);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILoginView.VIEW_NAME) && !auth.IsLogined && Singleton<NetClientServiceManager>.Instance.Connected));

            TestHost.Server.ClientConfig.EnabledAuthenticateRealName = true;
            try
            {
                Singleton<LiveController>.Instance.Request();
                Assert.True(TestHost.Pump(() => Singleton<LiveController>.Instance.ClientConfig.EnabledAuthenticateRealName));
                var login = Object.FindObjectOfType<UILoginView>();
                Field<UILoginByPhonePnl>(login, "_phoneLoginPnl").OnClickRegister();
                var regist = Field<UIRegistPhoneAccountPnl>(login, "_phoneRegisterPnl");
                Assert.True(regist.gameObject.activeInHierarchy);
                regist.OnClickRegist();
                Assert.Equal(Language.PhoneNumberCanNotBeNull, HintUtility.LastHint);
                Type(regist, "_phone", "13800000001");
                Type(regist, "_password", "secret");
                Type(regist, "_confirmPwd", "secreT");
                regist.OnClickGetAuthcode();
                Assert.True(TestHost.Pump(() => TestHost.Server.LastSmsCode("13800000001") != null));
                Type(regist, "_authcode", TestHost.Server.LastSmsCode("13800000001"));
                regist.OnClickRegist();
                Assert.Equal(Language.InputPasswordIsDifferent, HintUtility.LastHint);
                Type(regist, "_confirmPwd", "secret");
                Type(regist, "_authcode", "000000" == TestHost.Server.LastSmsCode("13800000001") ? "111111" : "000000");
                regist.OnClickRegist();
                Assert.True(TestHost.Pump(() => HintUtility.LastHint == ErrorCode.ToString(Server.ServerErrorCode.WrongAuthCode)));
                Type(regist, "_authcode", TestHost.Server.LastSmsCode("13800000001"));
                regist.OnClickRegist();

                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIAuthenticateRealNameView.VIEW_NAME)));
                var realName = Object.FindObjectOfType<UIAuthenticateRealNameView>();
                Type(realName, "_nameInputField", "张三");
                Type(realName, "_idCardInputField", Server.IdCard.Make(new System.DateTime(1990, 1, 1)));
                realName.OnClickComfirm();

                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UITakeDefaultRoleView.VIEW_NAME)));
                var takeRole = Object.FindObjectOfType<UITakeDefaultRoleView>();
                takeRole.OnClickRandomNickname();
                takeRole.OnClickTakeRole();
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
                Assert.NotEqual(guest.UserId, Singleton<PlayerManager>.Instance.MyPlayer.UserId);
                Assert.True(auth.IsRealName && auth.IsAdult);
                Assert.EndsWith("13800000001", auth.Account);
            }
            finally
            {
                TestHost.Server.ClientConfig.EnabledAuthenticateRealName = false;
                Singleton<LiveController>.Instance.Request();
                TestHost.Pump(() => !Singleton<LiveController>.Instance.ClientConfig.EnabledAuthenticateRealName);
            }
        }

        [Fact]
        public void AGuestBindsHisPhoneWithItsSmsCode()
        {
            TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            if (!auth.IsGuest)
            {
                // Back to the device's guest account, which the phone registration's test left.
                auth.Logout(false, true);
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UILoginView.VIEW_NAME) && Singleton<NetClientServiceManager>.Instance.Connected));
                Assert.Equal(0, auth.Login(AccountType.Default, AppUniqueId.Value, AppUniqueId.Value, false, string.Empty));
                Assert.True(TestHost.Pump(() => auth.IsLogined && auth.IsGuest && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            }
            // What the setting view's bind button does (opening the setting view would finish its side-guide mission).
            UIViewManager.ShowView(UILoginWrapperView.VIEW_NAME);
            Assert.True(UIViewManager.ViewIsShow(UIBindPhoneNumberView.VIEW_NAME));
            var bind = Object.FindObjectOfType<UIBindPhoneNumberView>();
            Assert.Equal(Language.InputPassword, Field<InputField>(bind, "_password").placeholder.GetComponent<Text>().text);
            Type(bind, "_phone", "13800000002");
            bind.OnClickGetAuthcode();
            Assert.True(TestHost.Pump(() => TestHost.Server.LastSmsCode("13800000002") != null && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            Type(bind, "_authcode", TestHost.Server.LastSmsCode("13800000002"));
            Type(bind, "_password", "secret");
            Type(bind, "_confirmPwd", "secret");
            bind.OnClickBind();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIBindPhoneNumberView.VIEW_NAME) && HintUtility.LastHint == Language.BindPhoneNumberSuccess));
            Assert.False(auth.IsGuest);
            Assert.EndsWith("13800000002", auth.Account);
        }

        [Fact]
        public void ADroppedConnectionLogsInAgainWithTheLastAccount()
        {
            var player = TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            var token = auth.Token;
            Singleton<NetClientServiceManager>.Instance.Disconnect();
            Assert.True(TestHost.Pump(() => !auth.IsLogined));
            Assert.Equal(Language.NetworkDisconnected, HintUtility.LastHint);
            Assert.True(TestHost.Pump(() => auth.IsLogined && auth.Token != token && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            Assert.Equal(player.UserId, Singleton<PlayerManager>.Instance.MyPlayer.UserId);

            token = auth.Token;
            Assert.Equal(0, auth.UpdateToken());
            Assert.True(TestHost.Pump(() => auth.Token != token));
        }

        [Fact]
        public void AWrongPasswordIsAnsweredWithItsHint()
        {
            TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            var password = auth.Password;
            int? error = null;
            System.Action<AuthController, int> onLogin = (sender, code) => error = code;
            auth.OnLogin += onLogin;
            try
            {
                Assert.Equal(0, auth.Login(AccountType.Default, auth.Account, "wrong", false, string.Empty));
                Assert.True(TestHost.Pump(() => error != null));
                Assert.NotEqual(0, error.Value);
                Assert.Equal(ErrorCode.ToString(error.Value), HintUtility.LastHint);

                error = null;
                Assert.Equal(0, auth.Login(AccountType.Default, auth.Account, password, false, string.Empty));
                Assert.True(TestHost.Pump(() => error == 0 && UIViewManager.ViewIsShow(UILobbyView.VIEW_NAME)));
            }
            finally
            {
                auth.OnLogin -= onLogin;
            }
        }

        [Fact]
        public void AfterLoginThePingMeasuresTheLatency()
        {
            TestHost.EnterGameAsGuest();
            var pings = 0;
            System.Action<NetPinger> onTime = pinger => pings++;
            Singleton<NetPinger>.Instance.OnTimeChanged += onTime;
            try
            {
                Assert.True(TestHost.Pump(() => pings > 0));
                Assert.InRange(Singleton<NetPinger>.Instance.Time, 0, 5000);
                Assert.False(string.IsNullOrEmpty(Singleton<AuthController>.Instance.Token));
            }
            finally
            {
                Singleton<NetPinger>.Instance.OnTimeChanged -= onTime;
            }
        }
    }
}
