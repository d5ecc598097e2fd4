/*
 * Drives login through the auth controller and the current platform. The chosen login type is kept
 * in PlayerPrefs. A relogin uses the stored account and password and retries every 3 seconds while
 * the connection is missing. A guest account can also be registered from the device-unique id, and
 * its result arrives through a one-shot OnRegist handler that picks the next step. Init must run
 * to hook the logout event, and Uninit removes that hook.
 */
using System;
using AppCore;
using Common;
using Models;
using UnityEngine;

using AppCore.Controllers;

public class Login
{
    public enum LoginType
    {
        None = 0,
        PhoneNumber = 1,
        Guest = 2,
    }

    private const string KeyLoginType = "LoginType";

    /// <summary>
    /// Set to true by the logout hook that Init registers; nothing in this class sets it back.
    /// </summary>
    public static bool IsInitiativelyLogout { get; set; }

    public static void Init()
    {
        Singleton<AuthController>.Instance.OnBeforeLogout += OnBeforeLogout;
    }

    public static void Uninit()
    {
        Singleton<AuthController>.Instance.OnBeforeLogout -= OnBeforeLogout;
    }

    public static Login.LoginType GetLoginType()
    {
        // The stored int is cast back unchecked; with no stored key it yields None (0).
        return (Login.LoginType)PlayerPrefs.GetInt(KeyLoginType, 0);
    }

    public static void SetLoginType(Login.LoginType loginType)
    {
        PlayerPrefs.SetInt(KeyLoginType, (int)loginType);
    }

    public static bool CanLoginWithLastAccount()
    {
        string account = Singleton<AuthController>.Instance.Account;
        string password = Singleton<AuthController>.Instance.Password;
        return !string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password);
    }

    public static void LoginWithLastAccount()
    {
        string account = Singleton<AuthController>.Instance.Account;
        string password = Singleton<AuthController>.Instance.Password;
        IPlatform currentPlatform = Singleton<PlatformManager>.Instance.CurrentPlatform;
        int errorCode = currentPlatform.Login(currentPlatform.AccountType, account, password);
        // A zero result means the request was sent, so only the waiting indicator is shown here;
        // any other code is shown as a hint.
        if (errorCode == 0)
        {
            Waiting.Show();
            return;
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
        // NotConnected schedules a single retry after 3000 ms through a one-shot timer that
        // LoginRetry destroys.
        if (errorCode == ErrorCode.NotConnected)
        {
            ITimer timer = TimerFactory.Instance.Create(TimerType.System, "LoginTimer", false);
            timer.Interval = 3000L;
            timer.OnTick += LoginRetry;
            timer.Active = true;
        }
    }

    public static void LoginByGuest()
    {
        if (!Singleton<LiveController>.Instance.ClientConfig.EnabledGuestRegist)
        {
            return;
        }
        // The device-unique id is passed as both of the first two arguments; a nonzero code means
        // the request failed at once, so only a hint is shown.
        int errorCode = Singleton<AuthController>.Instance.Regist(AppUniqueId.Value, AppUniqueId.Value, null);
        if (errorCode == 0)
        {
            Waiting.Show();
            Login.SetLoginType(Login.LoginType.Guest);
            // OnRegister removes itself after its first callback, so each accepted request leaves
            // exactly one subscription.
            Singleton<AuthController>.Instance.OnRegist += OnRegister;
            return;
        }
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    public static void ShowLoginView()
    {
        UIViewManager.ShowView(Singleton<PlatformManager>.Instance.CurrentPlatform.LoginView, null, null, false);
    }

    public static void HideLoginView()
    {
        UIViewManager.HidView(Singleton<PlatformManager>.Instance.CurrentPlatform.LoginView, null, null);
    }

    private static void LoginRetry(ITimer timer)
    {
        // Detaching and destroying first makes each timer fire once; if the retry fails with
        // NotConnected again, LoginWithLastAccount creates a new timer, so retries repeat every 3
        // seconds.
        timer.OnTick -= LoginRetry;
        timer.Destroy();
        if (CanLoginWithLastAccount())
        {
            LoginWithLastAccount();
        }
    }

    private static void OnRegister(AuthController authController, int errorCode)
    {
        // Hides the waiting indicator shown by LoginByGuest before branching: 0 keeps the guest
        // type, 103 logs in with the stored credentials, and any other code reopens the platform
        // login view.
        Waiting.Hide();
        Singleton<AuthController>.Instance.OnRegist -= OnRegister;
        switch (errorCode)
        {
            case 0:
                Login.SetLoginType(Login.LoginType.Guest);
                return;
            case 103:
                Login.SetLoginType(Login.LoginType.Guest);
                LoginWithLastAccount(); // 103:User exist
                return;
        }
        Login.ShowLoginView();
    }

    private static void OnBeforeLogout(AuthController sender)
    {
        IsInitiativelyLogout = true;
    }
}
