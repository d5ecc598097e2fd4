/*
 * Resets an account password by phone: the user requests an SMS code, then submits a new password
 * typed twice together with that code. Opening the panel subscribes to AuthController's send-code
 * and modify-password events, and closing it removes them, so async results reach this panel only
 * while it is open. An accepted reset shows a waiting indicator that OnModifyPassword hides. On
 * success the panel closes, then logs in with the last account if that is possible, or else
 * reopens the phone login panel.
 */
using Models;
using AppCore;
using AppCore.Controllers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 忘记密码面板
/// </summary>
public class UIForgetPasswordPnl : UIBaseView
{
    [SerializeField]
    private UILoginByPhonePnl _phoneLoginPnl;
    [SerializeField]
    private InputField _phone;
    [SerializeField]
    private InputField _password;
    [SerializeField]
    private InputField _confirmPwd;
    [SerializeField]
    private InputField _authcode;
    [SerializeField]
    private Image _sendSmsRaycast;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        AuthController.Instance.OnSendSmsAuthCode += OnSendSmsAuthCode;
        AuthController.Instance.OnModifyPassword += OnModifyPassword;
        // The edit-end callback fires only after editing, so this call syncs the send-code hit
        // area with any phone text already in the field when the panel opens.
        OnPhoneNumberInputEditEnd(_phone.text);
    }

    protected override void DoCloseStart()
    {
        AuthController.Instance.OnModifyPassword -= OnModifyPassword;
        AuthController.Instance.OnSendSmsAuthCode -= OnSendSmsAuthCode;
        base.DoCloseStart();
    }

    public void OnPhoneNumberInputEditEnd(string text)
    {
        // Turning off raycastTarget makes the send-code image ignore clicks while the phone field
        // is empty.
        _sendSmsRaycast.raycastTarget = !string.IsNullOrEmpty(text);
    }

    public void OnClickGetAuthcode()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHintAtLanguage(Language.PhoneNumberCanNotBeNull);
            return;
        }
        // The return value only says whether the request was accepted; the delivery result arrives
        // later in OnSendSmsAuthCode.
        var errCode = AuthController.Instance.SendSmsAuthCode(NationCode.DefaultNationCode, _phone.text);
        HintUtility.ShowHintAtErrorCode(errCode);
    }

	public void OnClickResetPassword() {
		if (string.IsNullOrEmpty(_authcode.text)) {
			HintUtility.ShowHintAtLanguage(Language.SMSAuthCode);
			return;
		}
		if (_password.text != _confirmPwd.text) {
			HintUtility.ShowHintAtLanguage(Language.InputPasswordIsDifferent);
			return;
		}
		// A request is built only for a non-empty password.
		if (!string.IsNullOrEmpty(_password.text)) {
			var phoneTel = Models.Telephone.Make(NationCode.DefaultNationCode, _phone.text);
			// The password is sent as its MD5 hash, as the login and register panels also do.
			var md5Password = Common.Hash.Md5(_password.text);
			var errCode = AuthController.Instance.ModifyPassword(phoneTel, string.Empty, md5Password, _authcode.text);
			if (errCode == ErrorCode.Success) {
				Waiting.Show();
			}
			else {
				HintUtility.ShowHintAtErrorCode(errCode);
			}
		}
	}

	public void OnClickBack()
    {
        // The phone login panel opens in the close-completion callback, so it appears only after
        // this panel has finished closing.
        Close(null, () => { _phoneLoginPnl.Open(); });
    }

    public void CloseAndLogin()
    {
        Close(null, () =>
        {
            if (Login.CanLoginWithLastAccount())
            {
                Login.LoginWithLastAccount();
            }
            else
            {
                _phoneLoginPnl.Open();
            }
        });
    }

	/// <summary>
	/// Hides the waiting indicator shown by an accepted OnClickResetPassword.
	/// </summary>
	private void OnModifyPassword(AuthController authController, int code) {
		Waiting.Hide();
		if (code == ErrorCode.Success) {
			HintUtility.ShowHintAtLanguage(Language.ModifyPasswordSuccess);
			CloseAndLogin();
		}
		else
		{
			HintUtility.ShowHintAtErrorCode(code);
		}
	}

	private void OnSendSmsAuthCode(AuthController authController, int code, int validityTime)
    {
        if (code == ErrorCode.Success)
        {
            HintUtility.ShowHintAtLanguage(Language.SMSAuthCodeSent);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }
}
