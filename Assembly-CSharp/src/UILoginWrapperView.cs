/*
 * Opens the login view when the platform uses third-party login and the phone-binding view
 * otherwise, then closes itself within the same open call.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class UILoginWrapperView : UIBaseView
{
    public static string VIEW_NAME = "UILoginWrapperView";
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        if (Common.Singleton<PlatformManager>.Instance.CurrentPlatform.IsThirdLogin)
        {
            Login.ShowLoginView();
        }
        else
        {
            UIViewManager.ShowView(UIBindPhoneNumberView.VIEW_NAME);
        }
        Close();
    }
}
