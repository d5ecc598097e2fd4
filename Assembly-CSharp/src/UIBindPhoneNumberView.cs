/*
 * Binds a phone number to the account, or rebinds it, using an SMS code and a password. Guests go
 * through BindMobile and other accounts through RebindMobile, and the password field's prompt
 * changes to match. Each request returns an error code at once; on success a Waiting overlay stays
 * up until the matching AuthController event arrives. That event's handler hides the overlay and
 * either closes the view or shows the error. The handlers are attached in DoOpenStart and detached
 * in DoCloseStart.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UIBindPhoneNumberView : UIBaseView
{
    public static string VIEW_NAME = "UIBindPhoneNumberView";
    [SerializeField]
    private InputField _phone;
    [SerializeField]
    private InputField _authcode;
    [SerializeField]
    private InputField _password;
    [SerializeField]
    private InputField _confirmPwd;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Guests see the InputPassword prompt and other accounts the InputOldPassword prompt. The
        // choice is made once per open.
        _password.placeholder.GetComponent<Text>().text = AuthController.Instance.IsGuest ? Language.InputPassword : Language.InputOldPassword;
        AuthController.Instance.OnSendSmsAuthCode += OnSendSmsAuthCode;
        AuthController.Instance.OnBindMobile += OnBindMobile;
        AuthController.Instance.OnRebindMobile += OnRebindMobile;
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        AuthController.Instance.OnSendSmsAuthCode -= OnSendSmsAuthCode;
        AuthController.Instance.OnBindMobile -= OnBindMobile;
        AuthController.Instance.OnRebindMobile -= OnRebindMobile;
    }

    public void OnClickGetAuthcode()
    {
        // The country code is fixed to 86. A hint is shown for whatever code returns, and only
        // success leaves the overlay up to wait for OnSendSmsAuthCode.
        int errorCode = AuthController.Instance.SendSmsAuthCode("86", _phone.text.Trim());
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void OnClickBind()
    {
        // The checks run in order and stop at the first failure: phone, SMS code, both password
        // fields, then whether the two passwords match. The phone and the passwords are checked
        // untrimmed, while the code is trimmed.
        if (string.IsNullOrEmpty(_phone.text))
        {
            HintUtility.ShowHint(Language.PhoneNumberCanNotBeNull);
            return;
        }

        if (string.IsNullOrEmpty(_authcode.text.Trim()))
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

        // The bind calls receive only the upper-case MD5 of the password, not the typed text.
        string passwordHashValue = Common.Hash.Md5(_password.text, CaseOption.Upper);
        int errorCode;
        if (AuthController.Instance.IsGuest)
        {
            errorCode = AuthController.Instance.BindMobile("86", _phone.text, passwordHashValue, _authcode.text.Trim());
        }
        else
        {
            errorCode = AuthController.Instance.RebindMobile("86", _phone.text, passwordHashValue, _authcode.text.Trim());
        }
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    private void OnSendSmsAuthCode(AuthController sender, int errorCode, int validityTime)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnBindMobile(AuthController authController, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == (int)Models.ErrorCode.Success)
        {
            // Inputs are cleared only after success, so a failed attempt keeps what the player
            // typed.
            Close();
            HintUtility.ShowHint(Language.BindPhoneNumberSuccess);
            ClearInputs();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    private void OnRebindMobile(AuthController authController, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == (int) Models.ErrorCode.Success)
        {
            Close();
            HintUtility.ShowHint(Language.ReBindPhoneNumberSuccess);
            ClearInputs();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    private void ClearInputs()
    {
        _phone.text = string.Empty;
        _authcode.text = string.Empty;
        _password.text = string.Empty;
        _confirmPwd.text = string.Empty;
    }
}
