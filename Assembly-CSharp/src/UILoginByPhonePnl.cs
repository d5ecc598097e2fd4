/*
 * Logs in with a phone number and password, and links to the forgot-password, register and
 * login-type panels. On open it shows the guest button according to client config, subscribes to
 * the platform's OnLogin, and prefills the phone field from the stored account. The subscription
 * is removed only after the close completes. OnClickLogin checks the inputs, hashes the password
 * with MD5 and starts a Default-type login, and a successful OnLogin closes the panel.
 */
using Models;
using AppCore.Controllers;
using AppCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手机号登录
/// </summary>
public class UILoginByPhonePnl : UIBaseView
{
    [SerializeField]
    private UIBaseView _loginTypesPnl;
    [SerializeField]
    private UIBaseView _forgetPwdPnl;
    [SerializeField]
    private UIBaseView _registerPnl;
    [SerializeField]
    private InputField _phone;
    [SerializeField]
    private InputField _password;

    [SerializeField]
    private Button _guestLoginBtn;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        _guestLoginBtn.gameObject.SetActive(Common.Singleton<LiveController>.Instance.ClientConfig.EnabledGuestRegist);

        var platform = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
		platform.OnLogin += OnLogin;
		string phone = string.Empty;
		string nationCode;
		string localPhone;
		// A stored account that parses as a telephone shows only its local part. Otherwise the raw
		// account is used only when the last login type was phone number, so accounts from other
		// login types are not placed in this field.
		if (Models.Telephone.Parse(Common.Singleton<AuthController>.Instance.Account, out nationCode, out localPhone)) {
			phone = localPhone;
		} else {
			if (Login.GetLoginType() == Login.LoginType.PhoneNumber) {
				phone = Common.Singleton<AuthController>.Instance.Account;
			}
		}
		// When no phone is found, the field keeps whatever text it already held.
		if (!string.IsNullOrEmpty(phone)) {
			_phone.text = phone;
		}
		// The password is always cleared on open, even when the phone number is prefilled.
		_password.text = string.Empty;
	}

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
        var platform = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
        platform.OnLogin -= OnLogin;
    }

    private void OnLogin(IPlatform sender, int error)
    {
        // On failure the panel stays open; this handler shows no hint.
        if(error == ErrorCode.Success)
        {
            Close();
        }
    }

    public void OnClickLogin()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHint(Language.PhoneNumberCanNotBeNull);
            return;
        }
        if(string.IsNullOrEmpty(_password.text))
        {
            HintUtility.ShowHint(Language.PasswordCanNotBeNull);
            return;
        }
        string account;
        // Input that passes CheckMobile gets the default nation code through Telephone.Make, and
        // any other text is sent as typed, so non-mobile account names can also log in here.
        if (Models.Telephone.CheckMobile(_phone.text))
        {
            account = Models.Telephone.Make(NationCode.DefaultNationCode, _phone.text);
        }
        else
        {
            account = _phone.text;
        }
        var md5Password = Common.Hash.Md5(_password.text);

        var errCode = Common.Singleton<PlatformManager>.Instance.CurrentPlatform.Login(Models.AccountType.Default, account, md5Password);
        if(errCode == ErrorCode.Success)
        {
            Waiting.Show();
            // The login type is recorded once the request is accepted, before the result arrives;
            // DoOpenStart reads it to prefill the phone field next time.
            Login.SetLoginType(Login.LoginType.PhoneNumber);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errCode);
        }
    }

    public void OnClickLoginByGuest()
    {
        Login.LoginByGuest();
    }

    public void OnClickForgetPwd()
    {
        Close(null, () => { _forgetPwdPnl.Open(); });
    }

    public void OnClickRegister()
    {
        Close(null, () => { _registerPnl.Open(); });
    }

    public void OnClickClose()
    {
        Close(null, () => { _loginTypesPnl.Open(); });
    }

}
