using System.Linq;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Network;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The lobby's start and the lobby helpers the screens call.
/// Loading the "Lobby" scene (LiveStartup does, once the resources are ready) starts the lobby:
/// the view manager (the scene's canvas with its layers), the Init of the lobby controllers, the
/// connection to the game server (AgentManager's agents in turn), then the platform's login, or the
/// login with the last account. A login is followed by the real-name check when the live config
/// asks for it, then EnterGame; a player without a role takes the default role, the others go to
/// UILobbyView.
/// </summary>
public static partial class Main
{
    /// <summary>
    /// Which VIP renewals InVIPRenewDay looks at.
    /// </summary>
    public enum VIPRenewType
    {
        /// <summary>
        /// The player's own VIP or, for its owner, the family's.
        /// </summary>
        vrtBoth,
    }

    /// <summary>
    /// Seconds between two connection attempts (each one to the next agent after a failure).
    /// </summary>
    private const float ReconnectDelaySeconds = 3f;

    private static bool _started;

    /// <summary>
    /// True once the current connection was made; a disconnect before that is a failed connect.
    /// </summary>
    private static bool _connected;

    /// <summary>
    /// The player entered the game on this connection (a dropped connection logs in again).
    /// </summary>
    private static bool _entered;

    private static ITimer _reconnectTimer;

    /// <summary>
    /// Unity runs this when the game starts (the host runs the marked methods): from then on,
    /// loading the Lobby scene starts the lobby.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void ListenSceneLoaded()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == SceneName.Lobby.ToString())
        {
            StartLobby();
        }
    }

    /// <summary>
    /// The Lobby scene's start. The view manager is the scene's object, so it is made each time the
    /// scene loads; the controllers and the connection start once.
    /// </summary>
    private static void StartLobby()
    {
        CreateViewManager();

        if (_started)
        {
            // The scene loaded again: its views are new, the session goes on.
            if (_entered)
            {
                UIViewManager.ShowView(UILobbyView.VIEW_NAME);
            }
            else
            {
                Login.ShowLoginView();
            }
            return;
        }
        _started = true;

        Language.Init();
        Login.Init();
        Singleton<PlayerSettings>.Instance.Init();
        Singleton<FightController>.Instance.Init();
        Singleton<GuideMissionsController>.Instance.Init();
        Singleton<SubSystemUnlockController>.Instance.Init();
        Singleton<ReportAddMissionProgressController>.Instance.Init();
        Singleton<ChatController>.Instance.Init();
        StartRooms();
        StartContests();
        StartFights();
        StartFriends();
        StartFamily();

        var net = Singleton<NetClientServiceManager>.Instance;
        net.OnConnected += OnConnected;
        net.OnDisconnected += OnDisconnected;
        Singleton<PlatformManager>.Instance.CurrentPlatform.OnLogin += OnLogin;
        Singleton<AuthController>.Instance.OnAuthenticateRealName += OnAuthenticateRealName;
        Singleton<AuthController>.Instance.OnAntiAddictionWarning += OnAntiAddictionWarning;
        Singleton<PlayerController>.Instance.OnEnterGame += OnEnterGame;
        Singleton<PlayerController>.Instance.OnReceiveWorldNotification += OnReceiveWorldNotification;

        Connect();

        // Without a saved account the login view opens at once; the last account logs in as soon
        // as the connection is up.
        if (!Login.CanLoginWithLastAccount())
        {
            Login.ShowLoginView();
        }
    }

    /// <summary>
    /// The scene's UI root: a canvas with its scaler and the UIViewManager, whose layer transforms
    /// (normal, fixed, popup, guide, top) and freeze mask are its children.
    /// </summary>
    private static void CreateViewManager()
    {
        var root = new GameObject("UIViewManager");
        var canvas = root.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        root.AddComponent<CanvasScaler>();
        root.AddComponent<GraphicRaycaster>();
        var viewManager = root.AddComponent<UIViewManager>();
        viewManager._Canvas = canvas;

        // The scene's camera: the screenshot crop renders it, the video dialog plays on it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        UIViewManager.GetInstance().Init();
        // The mask is off until a view closes.
        UIViewManager.Unfreeze();
    }

    /// <summary>
    /// Connects to the current agent. Before the live config has named any agent there is nothing
    /// to connect to yet, and the attempt is made again a moment later.
    /// </summary>
    private static void Connect()
    {
        _connected = false;
        string url = Singleton<AgentManager>.Instance.CurrentUrl;
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogWarning("Main: no game server agent yet (the live config names none).");
            ConnectLater();
            return;
        }
        Singleton<NetClientServiceManager>.Instance.Connect(url);
    }

    private static void ConnectLater()
    {
        if (_reconnectTimer == null)
        {
            _reconnectTimer = TimerFactory.Instance.Create(TimerType.Unity, "ReconnectTimer", false);
            _reconnectTimer.Interval = (long)(ReconnectDelaySeconds * 1000);
            _reconnectTimer.OnTick += OnReconnectTick;
            _reconnectTimer.Active = true;
        }
    }

    private static void OnConnected(NetClientServiceManager sender)
    {
        _connected = true;
        Singleton<AgentManager>.Instance.Ensure();

        // After a logout the player chooses the account again; otherwise the last account (also
        // the one of a dropped session) logs in.
        if (Login.IsInitiativelyLogout)
        {
            Login.IsInitiativelyLogout = false;
            Login.ShowLoginView();
        }
        else if (Login.CanLoginWithLastAccount())
        {
            Login.LoginWithLastAccount();
        }
    }

    /// <summary>
    /// A failed connect tries the next agent; a dropped connection (or a logout, which disconnects)
    /// connects again. Both wait a moment first.
    /// </summary>
    private static void OnDisconnected(NetClientServiceManager sender)
    {
        if (!_connected)
        {
            Singleton<AgentManager>.Instance.Next();
        }
        else if (Login.IsInitiativelyLogout)
        {
            UIViewManager.HidAllView();
        }
        else
        {
            HintUtility.ShowHint(Language.NetworkDisconnected);
        }
        _connected = false;
        _entered = false;
        Waiting.Hide();
        ConnectLater();
    }

    private static void OnReconnectTick(ITimer timer)
    {
        timer.OnTick -= OnReconnectTick;
        timer.Destroy();
        _reconnectTimer = null;
        Connect();
    }

    /// <summary>
    /// Login result of the platform (AuthController's, forwarded). Real-name authentication comes
    /// first when the live config enables it and the account has none.
    /// </summary>
    private static void OnLogin(IPlatform platform, int errorCode)
    {
        Waiting.Hide();
        if (errorCode != ErrorCode.Success)
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
            Login.ShowLoginView();
            return;
        }

        Login.HideLoginView();
        if (Singleton<LiveController>.Instance.ClientConfig.EnabledAuthenticateRealName && !Singleton<AuthController>.Instance.IsRealName)
        {
            UIViewManager.ShowView(UIAuthenticateRealNameView.VIEW_NAME);
            return;
        }
        EnterGame();
    }

    private static void OnAuthenticateRealName(AuthController sender, int errorCode, string message)
    {
        if (errorCode == ErrorCode.Success && !_entered && sender.IsLogined)
        {
            EnterGame();
        }
    }

    private static void EnterGame()
    {
        var playerController = Singleton<PlayerController>.Instance;
        int errorCode = playerController.EnterGame(playerController.ServerName);
        if (errorCode == ErrorCode.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    /// <summary>
    /// The player is in: the guides start (they read the player), then a player with no role yet
    /// takes the default role, and the others see the lobby.
    /// </summary>
    private static void OnEnterGame(PlayerController sender, int errorCode)
    {
        Waiting.Hide();
        if (errorCode != ErrorCode.Success)
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
            Login.ShowLoginView();
            return;
        }
        _entered = true;

        Singleton<GuideManager>.Instance.Init();

        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        if (!player.Disguises.Values.Any(disguise => disguise.Type == DisguiseType.Role))
        {
            UIViewManager.ShowView(UITakeDefaultRoleView.VIEW_NAME);
        }
        else
        {
            UIViewManager.ShowView(UILobbyView.VIEW_NAME);
            // A game notice not shown yet (or one always shown) opens the notice board over the lobby.
            if (Singleton<LiveController>.Instance.CheckShowGameNotice())
            {
                UIViewManager.ShowView(UINoticeBoardView.VIEW_NAME);
                Singleton<LiveController>.Instance.EnsureShowGameNotice();
            }
        }
    }

    /// <summary>
    /// A world broadcast scrolls across the broadcast view; those coming meanwhile wait their turn there.
    /// </summary>
    private static void OnReceiveWorldNotification(PlayerController sender, WorldNotificationType type, string content, System.DateTime addTime)
    {
        var view = UIViewManager.ShowView(UIGameNoticeShowView.VIEW_NAME) as UIGameNoticeShowView;
        view?.OnNotice(type, content);
    }

    /// <summary>
    /// The anti-addiction limits of a minor's account: a warning ahead of the end of the play time,
    /// and the end of it (or of the hours a minor may play), which logs out.
    /// </summary>
    private static void OnAntiAddictionWarning(AuthController sender, AntiAddictionWarningReason reason)
    {
        switch (reason)
        {
            case AntiAddictionWarningReason.AheadTime:
                UIAntiAddictionHintView.Confirm(Language.AntiAddictionAheadTime, true, null);
                break;
            case AntiAddictionWarningReason.Expired:
                UIAntiAddictionHintView.Confirm(Language.AntiAddictionExpired, false, () => sender.Logout(false, true));
                break;
            case AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges:
                UIAntiAddictionHintView.Confirm(Language.InUnderageCannotLoginTimeRanges, false, () => sender.Logout(false, true));
                break;
        }
    }

    #region VIP
    /// <summary>
    /// The VIP shop on its personal VIP page.
    /// </summary>
    public static void ShowBuyVipView()
    {
        UIViewManager.ShowView(UIVIPShopView.VIEW_NAME)?.CustomAction(UIVIPShopView.PAGE_VIP);
    }

    /// <summary>
    /// The VIP shop on its family VIP page.
    /// </summary>
    public static void ShowBuyFamilyVipView()
    {
        UIViewManager.ShowView(UIVIPShopView.VIEW_NAME)?.CustomAction(UIVIPShopView.PAGE_FAMILY_VIP);
    }

    /// <summary>
    /// The player owns its family (false without a family).
    /// </summary>
    public static bool IsFamilyOwner()
    {
        var family = Singleton<FamilyManager>.Instance.MyFamily;
        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        return family != null && player != null && family.OwnerId == player.UserId;
    }

    /// <summary>
    /// A VIP renewal is due: the server gave the player a renew hint (its own VIP, or the family's
    /// for the family owner), and the renew button's switch is on.
    /// </summary>
    public static bool InVIPRenewDay(VIPRenewType type = VIPRenewType.vrtBoth)
    {
        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        if (player == null || !SwitchButtonMask.Check(SwitchNames.VIPRenewBtn))
        {
            return false;
        }
        bool owner = IsFamilyOwner();
        foreach (var hint in player.Hints.Values)
        {
            if (hint.Type == HintType.PlayerVipRenew || (hint.Type == HintType.FamilyVipRenew && owner))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Today (the day since the guide was finished) has a first-pay pack, and the first-pay
    /// button's switch is on.
    /// </summary>
    public static bool InVIPFirstPayDay()
    {
        var player = Singleton<PlayerManager>.Instance.MyPlayer;
        if (player == null || !SwitchButtonMask.Check(SwitchNames.VIPFirstPayBtn))
        {
            return false;
        }
        int day = player.FinishGuideForDay;
        if (day <= 0)
        {
            return false;
        }
        bool found = false;
        Singleton<DefineManager>.Instance.ForeachDefines<GoodsDefine>(define =>
        {
            if (define.OnlyForDay == day && define.Categories != null && System.Array.IndexOf(define.Categories, UIFirstPayView.PAGE_FIRST_PAY) >= 0)
            {
                found = true;
                return false;
            }
            return true;
        });
        return found;
    }

    public static void ShowVIPRenew()
    {
        UIViewManager.ShowView(UIVIPRenewView.VIEW_NAME);
    }

    public static void ShowVIPFirstPay()
    {
        UIViewManager.ShowView(UIFirstPayView.VIEW_NAME);
    }
    #endregion
}
