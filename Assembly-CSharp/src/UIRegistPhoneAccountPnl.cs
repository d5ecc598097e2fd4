/*
 * Registers an account from a phone number, a password typed twice, and an SMS code that config
 * may require. Opening subscribes to AuthController's send-code and register events, and they are
 * removed after the close completes. OnClickRegist checks the inputs in order, hashes the password
 * with MD5 and calls Regist. OnRegister hides the waiting indicator, shows the result, and on
 * success records phone number as the login type.
 */
using Models;
using AppCore;
using AppCore.Controllers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手机账号注册面板
/// </summary>
public class UIRegistPhoneAccountPnl : UIBaseView
{
    [SerializeField]
    private UIBaseView _phoneLoginPnl;
    [SerializeField]
    private InputField _phone;
    [SerializeField]
    private InputField _password;
    [SerializeField]
    private InputField _confirmPwd;
    [SerializeField]
    private InputField _authcode;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        AuthController.Instance.OnSendSmsAuthCode += OnSendSmsAuthCode;
        AuthController.Instance.OnRegist += OnRegister;
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
        AuthController.Instance.OnSendSmsAuthCode -= OnSendSmsAuthCode;
        AuthController.Instance.OnRegist -= OnRegister;
    }

    private void OnSendSmsAuthCode(AuthController sender, int errorCode, int validityTime)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
    }
    
    private void OnRegister(AuthController controller, int errorCode)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        // On success the panel stays open; only the login type is stored.
        if (errorCode == ErrorCode.Success)
        {
            Login.SetLoginType(Login.LoginType.PhoneNumber);
        }
    }

    public void OnClickGetAuthcode()
    {
        // The phone is trimmed for the SMS request, and the empty check is left to
        // AuthController's returned code.
        var code = AuthController.Instance.SendSmsAuthCode(NationCode.DefaultNationCode, _phone.text.Trim());
        HintUtility.ShowHintAtErrorCode(code);
    }

    public void OnClickRegist()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHint(Language.PhoneNumberCanNotBeNull);
            return;
        }
        // The code is required only when config enables mobile-only registration; otherwise an
        // empty code is allowed.
        if (LiveController.Instance.ClientConfig.EnabledOnlyMobileRegist && string.IsNullOrEmpty(_authcode.text.Trim()))
        {
            HintUtility.ShowHint(Language.SMSAuthCode);
            return;
        }
        if (string.IsNullOrEmpty(_password.text) || string.IsNullOrEmpty(_confirmPwd.text))
        {
            HintUtility.ShowHint(Language.PasswordCanNotBeNull);
            return;
        }
        if (_password.text != _confirmPwd.text)
        {
            HintUtility.ShowHint(Language.InputPasswordIsDifferent);
            return;
        }
        // With a code, the number gets the default nation code through Telephone.Make; without
        // one, the raw text is used as the account.
        var phone = string.IsNullOrEmpty(_authcode.text.Trim()) ? _phone.text : Models.Telephone.Make(NationCode.DefaultNationCode, _phone.text);
        var md5Password = Common.Hash.Md5(_password.text);
        // A zero code means the request was accepted; OnRegister receives the final result.
        var errCode = AuthController.Instance.Regist(phone, md5Password, _authcode.text.Trim());
        if(errCode == ErrorCode.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errCode);
        }
    }

    public void OnClickBack()
    {
        Close(null, () => { _phoneLoginPnl.Open(); });
    }
}
