/*
 * Shows third-party account buttons that log in, or, for a user who is already logged in, bind the
 * chosen account. On open every button is hidden first. Slot 0 is then shown when the user is not
 * logged in and the platform enables third-party guest entry, and one button is shown for each
 * bindable account type, using the type's integer value as the array index. The close button
 * appears only for a logged-in user. Bind results come back through the platform's OnBindThird
 * event, which is subscribed on open and removed on close.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using AppCore.Controllers;

/// <summary>
/// 3方登录
/// </summary>
public class UILogin3RDView : UIBaseView
{
    public static string VIEW_NAME = "UILogin3RDView";
    public Button[] m_btnsLogin;
    public Button m_btnClose;
	public Text m_labTitle;

	protected override void DoOpenStart()
    {
        base.DoOpenStart();

        foreach (Button btn in m_btnsLogin)
        {
            btn.gameObject.SetActive(false);
        }
        var platformAmanger = Common.Singleton<PlatformManager>.Instance;
        var curStatus = platformAmanger.CurrentPlatform;
        if(!Common.Singleton<AuthController>.Instance.IsLogined && curStatus.EnabledThirdGuest)
            m_btnsLogin[0].gameObject.SetActive(true);

		// The same view serves binding when logged in and login otherwise, so the title follows
		// the login state.
		if (Common.Singleton<AuthController>.Instance.IsLogined) {
			m_labTitle.text = Language.BindAccount;
		}
		else {
			m_labTitle.text = Language.LoginAccount;
		}

		foreach (var accountType in curStatus.BindableThirdAccountTypes)
        {
            // This relies on m_btnsLogin being ordered by AccountType value; for example, a type
            // whose value is 3 shows m_btnsLogin[3], and a value past the array's end throws.
            m_btnsLogin[(int)accountType].gameObject.SetActive(true);
        }

        m_btnClose.gameObject.SetActive(Common.Singleton<AuthController>.Instance.IsLogined);

        curStatus.OnBindThird += OnBindThird;
    }

	protected override void DoCloseStart()
    {
        base.DoCloseStart();
        var curStatus = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
        curStatus.OnBindThird -= OnBindThird;
    }

    public void OnClickDefault()
    {
        // Default, QQ and WeiXin always go through Login, even when logged in, unlike the types
        // that use LoginOrBind.
        Login(AccountType.Default);
    }
    
	public void OnClickGoogle()
    {
        LoginOrBind(AccountType.Google);
    }   
	
    public void OnClickApple()
    {
        LoginOrBind(AccountType.Apple);
    }

    public void OnClickFaceBook()
    {
        LoginOrBind(AccountType.Facebook);
    }

    public void OnClickQQ()
    {
        Login(AccountType.QQ);
    }
 
	public void OnClickWeiXin()
    {
        Login(AccountType.WeiXin);
    }

    private void Login(AccountType accountType)
    {
        // A zero result means the request was accepted, so the waiting indicator is shown until a
        // result event arrives.
        var errCode = Common.Singleton<PlatformManager>.Instance.CurrentPlatform.Login(accountType, "", "");
        if (errCode == 0)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errCode);
        }
    }
    private void LoginOrBind(AccountType accountType)
    {
        var platform = Common.Singleton<PlatformManager>.Instance.CurrentPlatform;
        int errCode;
        if (Common.Singleton<AuthController>.Instance.IsLogined)
        {
            errCode = platform.BindThird(accountType);
        }
        else
        {
            errCode = platform.Login(accountType, "", "");
        }

        if (errCode == 0)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errCode);
        }
    }

    /// <summary>
    /// The waiting indicator is hidden for every result, but only a zero code shows the success
    /// hint and closes the view.
    /// </summary>
    private void OnBindThird(IPlatform sender, int errorCode)
    {
        Waiting.Hide();
        if(errorCode == 0)
        {
            HintUtility.ShowHint(Language.BindAccountSuccess);
            Close();
        }
    }
}
