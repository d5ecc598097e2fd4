/*
 * Real-name verification form. The confirm button sends the trimmed name and ID number to the
 * current platform and shows a hint for the code that returns at once. The final result comes
 * later through AuthController's OnAuthenticateRealName event, whose handler either reports the
 * error or closes the view. The handler is attached from DoOpenComplete until DoCloseComplete, and
 * dismissing the form logs the player out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Models;
using Common;
using AppCore.Controllers;
using AppCore;

/// <summary>
/// 实名认证
/// </summary>
public class UIAuthenticateRealNameView : UIBaseView
{
    public const string VIEW_NAME = "UIAuthenticateRealNameView";

    [SerializeField]
    private InputField _nameInputField;

    [SerializeField]
    private InputField _idCardInputField;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        // Both fields are reset on every open, so text from an earlier attempt is never shown.
        _nameInputField.text = string.Empty;
        _idCardInputField.text = string.Empty;
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        AuthController.Instance.OnAuthenticateRealName += this.OnAuthenticateRealName;
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();

        AuthController.Instance.OnAuthenticateRealName -= this.OnAuthenticateRealName;
    }

    public void OnClickComfirm()
	{
        string name = _nameInputField.text.Trim();
        string idCard = _idCardInputField.text.Trim();
        int errorCode = PlatformManager.Instance.CurrentPlatform.AuthenticateRealName(name, idCard);
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

	public void OnClickClose()
	{
		Close();
        // Logout runs after Close, so leaving without verifying ends the session.
        AuthController.Instance.Logout(false, true);
    }

    private void OnAuthenticateRealName(AuthController sender, int errorCode, string message)
    {
        if (errorCode != (int)ErrorCode.Success)
        {
            if(string.IsNullOrEmpty(message))
            {
                HintUtility.ShowHintAtErrorCode(errorCode);
            }
            else
            {
                // When the server sends a message, the hint shows the error code's name, a colon,
                // then the message.
                HintUtility.ShowHint(string.Format("{0}: {1}", Models.ErrorCode.ToString(errorCode), message));
            }
        }
        else
        {
            Close();
        }
    }
}
