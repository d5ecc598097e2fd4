/*
 * The full settings screen. Sound, music, quality and geo toggles are bound to CustomConfig both
 * ways: they are set without notify on open, kept in sync through the config's change events and
 * unsubscribed when closing completes. The screen also shows how the user signed in, shows a
 * bind-account button to guests, and offers buttons that open the advice, bug-report and login
 * views, quit, or log out.
 */
using Models;
using AppCore;
using AppCore.Controllers;
using Network;
using UnityEngine;
using UnityEngine.UI;

public class UISettingView : UIBaseView
{
    public static string VIEW_NAME = "UISettingView";

    public Button m_btnBindAccount;

    [Space]
    [SerializeField]
    private Toggle m_sound;

    [SerializeField]
    private Toggle m_music;

    [SerializeField]
    private Toggle m_quality;

    [SerializeField]
    private Toggle m_geo;

    [Space]
    [SerializeField]
    private Text m_accountInfo;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        // The bind button uses IsAnyGuest, while the account text below checks IsGuest.
        Misc.SetActive(this.m_btnBindAccount.gameObject, AuthController.Instance.IsAnyGuest);


        // Only an exact volume of 1 shows as on here, while the change events treat 0.9 and above
        // as on.
        m_sound.SetIsOnWithoutNotify(CustomConfig.SoundVolume == 1);
        m_music.SetIsOnWithoutNotify(CustomConfig.MusicVolume == 1);
        m_quality.SetIsOnWithoutNotify(CustomConfig.QualityLevel > 0);
        m_geo.SetIsOnWithoutNotify(CustomConfig.Geo);

        //refresh info
        IPlatform platform = PlatformManager.Instance.CurrentPlatform;
        string preText;
        // For the default account type, a third-party login or a guest reads as signed in by
        // guest, and any other user shows the mobile number with the account name.
        if (platform.AccountType == AccountType.Default)
        {
            if (platform.IsThirdLogin)
            {
                preText = Language.SignInByGuest;
            }
            else if (AuthController.Instance.IsGuest)
            {
                preText = Language.SignInByGuest;
            }
            else
            {
                preText = string.Format(Language.SignInBy, Language.MobileNumber, platform.AccountName);
            }
        }
        else
        {
            // Other account types use the enum member's name as the text key for their display
            // name.
            string name = Language.GetText(platform.AccountType.ToString());
            preText = string.Format(Language.SignInBy, name, platform.AccountName);
        }


        this.m_accountInfo.text = preText;

        // Subscribing after the silent setup means the initial values raise no events in this
        // view.
        CustomConfig.OnSoundVolumeChange += CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange += CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent += CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent += CustomConfig_OnGeoPrivilegeChangedEvent;
    }

    protected override void DoCloseComplete()
    {
        // The config events are static, so they are removed here to stop calls into a closed view.
        CustomConfig.OnSoundVolumeChange -= CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange -= CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent -= CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent -= CustomConfig_OnGeoPrivilegeChangedEvent;
        base.DoCloseComplete();
    }

    private void CustomConfig_OnGeoPrivilegeChangedEvent(bool value)
    {
        m_geo.isOn = value;

    }

    private void CustomConfig_OnQualityLevelChangedEvent(int value)
    {
        m_quality.isOn = value > 0;
    }

    private void CustomConfig_OnMusicVolumeChange(float value)
    {
        // 0.9 or more counts as on, so a volume of 0.95 ticks the toggle.
        m_music.isOn = value >= 0.9f;
    }

    private void CustomConfig_OnSoundVolumeChange(float value)
    {
        m_sound.isOn = value >= 0.9f;
    }

    public void OnMusicValueChange(bool isOn)
    {
        CustomConfig.MusicVolume = isOn ? 1f : 0f;
    }

    public void OnSoundValueChange(bool isOn)
    {
        CustomConfig.SoundVolume = isOn ? 1f : 0f;
    }

    public void OnQualityChange(bool isOn)
    {
        // On writes level 5; any level above 0 reads back as on.
        CustomConfig.QualityLevel = isOn ? 5 : 0;
    }

    public void OnGeoChange(bool isOn)
    {
        CustomConfig.Geo = isOn;
    }

    public void OnClickAdvice()
    {
        UIViewManager.ShowView("UIAdviceView");
    }

    public void OnClickReprotBug()
    {
        UIViewManager.ShowView("UIBugReportView");
    }

    public void OnClickBindPhoneNumber()
    {
        // Binding a phone number goes through the login wrapper view.
        UIViewManager.ShowView(UILoginWrapperView.VIEW_NAME);
    }

    public void OnClickQuit()
    {
        Application.Quit();
    }

    public void OnClickLogout()
    {
        AuthController.Instance.Logout(false, true);
    }
}
