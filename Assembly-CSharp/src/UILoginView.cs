/*
 * Hosts the login panels. DoInit deactivates and closes all four panels, and every open closes
 * them again and subscribes to OnLogin. Once the open animation completes, Login either starts a
 * third-party platform login directly or opens the phone login panel. When the platform uses
 * third-party login and an attempt fails, OnLogin schedules Login again after three seconds, so
 * each failure leads to another attempt.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class UILoginView : UIBaseView
{
    public const string VIEW_NAME = "UILoginView";

    [SerializeField]
    private UIBaseView _loginTypesPnl;
    [SerializeField]
    private UILoginByPhonePnl _phoneLoginPnl;
    [SerializeField]
    private UIBaseView _phoneRegisterPnl;
    [SerializeField]
    private UIBaseView _forgetPwdPnl;

    private void HideAllPnls()
    {
        _loginTypesPnl.Close();
        _phoneLoginPnl.Close();
        _phoneRegisterPnl.Close();
        _forgetPwdPnl.Close();
    }

    protected override void DoInit()
    {
        base.DoInit();
        _loginTypesPnl.gameObject.SetActive(false);
        _phoneLoginPnl.gameObject.SetActive(false);
        _phoneRegisterPnl.gameObject.SetActive(false);
        _forgetPwdPnl.gameObject.SetActive(false);
        // Closing right after deactivating puts each panel's own closed state in line with its
        // hidden GameObject.
        HideAllPnls();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        HideAllPnls();
        var platform = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
        platform.OnLogin += OnLogin;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        Login();
    }
    
    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        var platform = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
        platform.OnLogin -= OnLogin;
    }

    public void OnClickQQLogin()
    {

    }

    public void OnClickWechatLogin()
    {

    }

    public void OnClickPhoneLogin()
    {
        // The phone login panel opens only after the types panel has finished closing.
        _loginTypesPnl.Close(null, () => { _phoneLoginPnl.Open(); });
    }
    
    private void Login()
    {
        if (Common.Singleton<PlatformManager>.Instance.CurrentPlatform.IsThirdLogin)
        {
            // The accepted-or-error code of the request is passed straight to the hint.
            HintUtility.ShowHintAtErrorCode(Common.Singleton<PlatformManager>.Instance.CurrentPlatform.Login(AccountType.Default, "", ""));
        }
        else
        {
            _phoneLoginPnl.Open();
        }
    }

    private void OnLogin(IPlatform sender, int errorCode)
    {
        if (errorCode != ErrorCode.Success &&
            Common.Singleton<PlatformManager>.Instance.CurrentPlatform.IsThirdLogin)
        {
            // Invoke looks the method up by its string name, so renaming Login stops the retry
            // without a compile error.
            Invoke("Login", 3);
        }
    }
}
