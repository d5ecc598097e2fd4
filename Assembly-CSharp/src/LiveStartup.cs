/*
 * Runs the startup loading screen, from launch until the Lobby scene loads. One frame after Start
 * it starts the App, hooks this object's handlers to the resource loader and the live controller,
 * and requests the client config. When that request succeeds, the screen shows one of three
 * things: an upgrade dialog, a maintenance notice, or a startup report followed by a resource
 * version check. When the resources finish loading, it initializes the app and the language
 * system, then opens either the auth hint dialog or the Lobby. Every visible string goes through a
 * JSON table that holds one entry per language id.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LiveStartup : MonoBehaviour
{
    [SerializeField]
    private Slider _progressBar;

    [SerializeField]
    private Text _progressHint;

    [SerializeField]
    private Text _progressPercent;

    [SerializeField]
    private Image _info;

    [SerializeField]
    private Text _infoHint;

    [SerializeField]
    private GameObject _AuthHintDialog;

    [SerializeField]
    private Text _networkDownloadSpeed;

    [SerializeField]
    private GameObject _upgradeDialog;

    [SerializeField]
    private Text _upgradeTitle;

    [SerializeField]
    private Text _upgradeCurrentVersion;

    [SerializeField]
    private Text _upgradeLastVersion;

    [SerializeField]
    private Text _upgradeBtnText;

    /// <summary>
    /// Stays null until Awake loads it from the Resources asset "Live/LiveLanguage", so GetLanguage
    /// can only be called after Awake.
    /// </summary>
    private Dictionary<string, string[]> _languages = null;

    /// <summary>
    /// Returns the key itself when the key is missing or the configured LanguageId is past the end
    /// of its array. For example, id 2 against a two-entry array yields the key.
    /// </summary>
    private string GetLanguage(string key)
    {
        string[] lang;

        if (_languages.TryGetValue(key, out lang))
        {
            int id = Singleton<LiveController>.Instance.Config.LanguageId;
            if (id < lang.Length)
            {
                return lang[id];
            }
        }

        return key;
    }

    void Awake()
    {
        // The command-line value replaces AppUniqueId only when it is present and non-empty.
        var id = CmdLineArgsParser.GetOptionValue("-AppUniqueId");
        if (!string.IsNullOrEmpty(id))
        {
            AppUniqueId.Value = id;
        }
        _languages = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string[]>>(Resources.Load<TextAsset>(Path.Combine("Live", "LiveLanguage")).text);
    }

    void Start()
    {
        _progressHint.text = string.Empty;
        _networkDownloadSpeed.text = string.Empty;

        Misc.SetActive(_AuthHintDialog, false);
        // The rest of the setup runs in a coroutine instead of inside Start.
        StartCoroutine(DelayStart());

        Input.multiTouchEnabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnDestroy()
    {
        Singleton<LiveController>.Instance.OnRequestSuccess -= OnRequestSuccess;
        Singleton<LiveController>.Instance.OnRequestFail -= OnRequestFail;
        Singleton<LiveController>.Instance.OnDownloadUpgradePackageFail -= OnDownloadUpgradePackageFail;
        Singleton<LiveController>.Instance.OnDownloadUpgradePackageProgress -= OnDownloadUpgradePackageProgress;

        if (ResourceLoader.Destroyed)
        {
            return;
        }
        ResourceLoader.Instance.OnSuccess -= ResLoaderOnSuccess;
        ResourceLoader.Instance.OnError -= ResLoaderOnError;
        ResourceLoader.Instance.OnFilesProgressChanged -= ResLoaderOnFilesProgressChanged;
        ResourceLoader.Instance.OnBytesProgressChanged -= ResLoaderOnBytesProgressChanged;
        ResourceLoader.Instance.OnDownloading -= ResOnDownloading;
    }

    IEnumerator DelayStart()
    {
        // Yielding null resumes the coroutine on the next frame, so the setup below runs one frame
        // after Start.
        yield return null;

        Singleton<App>.Instance.Start();
        Application.logMessageReceived += LogMessageReceived;

        _progressHint.text = GetLanguage("STR_INIT_WAIT");
        // The core library's loader reference and the pools are set up before any handler is
        // attached. All handlers are attached before controller.Request, so no callback that
        // Request triggers is missed.
        AppCore.Common.ResourceLoader.Instance = ResourceLoader.Instance;
        AppCore.Common.ResourcePool.Init();
        AppCore.Common.GameObjectPool.Init();
        ResourceLoader.Instance.OnSuccess += ResLoaderOnSuccess;
        ResourceLoader.Instance.OnError += ResLoaderOnError;
        ResourceLoader.Instance.OnFilesProgressChanged += ResLoaderOnFilesProgressChanged;
        ResourceLoader.Instance.OnBytesProgressChanged += ResLoaderOnBytesProgressChanged;
        ResourceLoader.Instance.OnDownloading += ResOnDownloading;

        LiveController controller = Singleton<LiveController>.Instance;
        controller.OnRequestSuccess += OnRequestSuccess;
        controller.OnRequestFail += OnRequestFail;
        controller.OnDownloadUpgradePackageFail += OnDownloadUpgradePackageFail;
        controller.OnDownloadUpgradePackageProgress += OnDownloadUpgradePackageProgress;

        controller.Request();
    }

    void ResLoaderOnBytesProgressChanged(float progress)
    {
        _progressBar.value = progress;
        // Progress is a fraction that feeds the slider directly. For example, 0.4567 shows as
        // "45.7%".
        _progressPercent.text = string.Format("{0:F1}%", progress * 100);
    }
    /// <summary>
    /// Together with lastReportTime, this limits speed reports to at most one per 5 seconds of
    /// Time.time.
    /// </summary>
    const float reportDownloadingIntervalSec = 5;
    float lastReportTime = 0;
    void ResOnDownloading(System.Uri uri, float bytesPerSec)
    {
        // Divides by 1000, not 1024, so 250000 bytes per second shows as 250.
        float kiloBytesPerSec = bytesPerSec / 1000;
        _networkDownloadSpeed.text = string.Format(GetLanguage("STR_NETWORK_DOWNLOAD_SPEED"), kiloBytesPerSec);

        if (Time.time - lastReportTime >= reportDownloadingIntervalSec)
        {
            lastReportTime = Time.time;
            // The report sends the network operator, the mobile-data flag, the last segment of the
            // URI path (the file name), and the speed with one decimal.
            Singleton<LiveController>.Instance.ReportOperation(
                (int)OperationType.NetworkSpeed,
                SystemInfo.Instance.GetNetworkOperatorName(),
                SystemInfo.Instance.IsMobileDataEnabled().ToString(),
                uri.Segments[uri.Segments.Length - 1],
                kiloBytesPerSec.ToString("f1"));
        }
    }

    void ResLoaderOnFilesProgressChanged(int downloaded, int total)
    {
        // Setting lastReportTime to -5 makes the next ResOnDownloading report at once, because
        // Time.time + 5 is always at least 5.
        lastReportTime = -reportDownloadingIntervalSec;
        _networkDownloadSpeed.text = string.Empty;
        _progressHint.text = string.Format(GetLanguage("STR_RESOURCE_LOAD_PROGRESS"), downloaded, total);
    }

    void ResLoaderOnError(string error)
    {
        // The error shows for 2 seconds, and the version check is then started again with the same
        // ResourceUrl.
        ShowInfoHint(error, true);

        ResourceLoader.Instance.CheckVersion(Singleton<LiveController>.Instance.ClientConfig.ResourceUrl);

        Debug.Log(Singleton<LiveController>.Instance.ClientConfig.ResourceUrl);
    }

    void ResLoaderOnSuccess()
    {
        // DeferredStart and I18N initialization run only once resources are ready. After that, the
        // screen either shows the auth hint or goes straight to the Lobby.
        Singleton<App>.Instance.DeferredStart();
        Singleton<I18NLanguage>.Instance.Init();

        if (Singleton<LiveController>.Instance.ClientConfig.EnabledAuthenticateRealName)
        {
            Misc.SetActive(_AuthHintDialog, true);
        }
        else
        {
            SceneManager.LoadSceneAsync(SceneName.Lobby.ToString());
        }
        // The FinishInit report leaves its last two fields empty, unlike the StartUp and
        // NetworkSpeed reports.
        Singleton<LiveController>.Instance.ReportOperation(
            (int)OperationType.FinishInit,
            SystemInfo.Instance.GetNetworkOperatorName(),
            SystemInfo.Instance.IsMobileDataEnabled().ToString(),
            "",
            "");
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.FinishLoading);
    }

    /// <summary>
    /// Loads the same Lobby scene that ResLoaderOnSuccess loads when real-name authentication is
    /// off.
    /// </summary>
    public void OnClickClose()
    {
        SceneManager.LoadSceneAsync(SceneName.Lobby.ToString());
    }

    /// <summary>
    /// Progress and failure of the upgrade come back through OnDownloadUpgradePackageProgress and
    /// OnDownloadUpgradePackageFail.
    /// </summary>
    public void OnClickUpgradeBtn()
    {
        CloseUpgradeDialog();
        _progressHint.text = GetLanguage("STR_DOWNLOAD_UPGRADE_PACKAGE_WAIT");
        Singleton<LiveController>.Instance.StartUpgrade();
    }

    void OnRequestSuccess(LiveController sender)
    {
        // There are three outcomes: an upgrade is needed, the client is running normally, or the
        // service is not running and the maintenance notice is shown.
        if (Singleton<LiveController>.Instance.ClientConfig.IsRunning)
        {
            if (Singleton<LiveController>.Instance.CheckUpgrade())
            {
                ShowUpgradeDialog();
                return;
            }

            // The finally block makes CheckVersion start even when reporting throws, so loading
            // does not stall on a reporting error.
            try
            {
                Singleton<LiveController>.Instance.ReportOperation(
                    (int)OperationType.StartUp,
                    SystemInfo.Instance.GetNetworkOperatorName(),
                    SystemInfo.Instance.IsMobileDataEnabled().ToString(),
                    SystemInfo.Instance.GetDeviceInfo(),
                    "");
                Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.LogoUI);
            }
            finally
            {
                ResourceLoader.Instance.CheckVersion(Singleton<LiveController>.Instance.ClientConfig.ResourceUrl);
            }
        }
        else
        {
            // delayHide is false here, so the maintenance notice stays on screen.
            ShowInfoHint(Singleton<LiveController>.Instance.ClientConfig.MaintainNotice, false);
        }
    }

    void OnRequestFail(AppCore.LiveController sender)
    {
        ShowInfoHint(GetLanguage("STR_INIT_ERROR"), true);
    }

    void OnDownloadUpgradePackageFail(AppCore.LiveController sender)
    {
        ShowInfoHint(GetLanguage("STR_DOWNLOAD_UPGRADE_PACKAGE_ERROR"), true);
        // The dialog reappears 3 seconds later so the user can retry. Invoke finds the method by
        // its name string, so renaming ShowUpgradeDialog breaks this without a compile error.
        Invoke("ShowUpgradeDialog", 3);
    }

    void OnDownloadUpgradePackageProgress(AppCore.LiveController sender, int percent)
    {
        // Maps 0 to 100 onto the slider. For example, 75 gives a value of 0.75 and the text "75%".
        _progressBar.value = percent / 100f;
        _progressPercent.text = string.Format("{0}%", percent);
    }

    /// <summary>
    /// Only an auto-hiding call cancels and reschedules HideInfoHint, 2 seconds out. A call with
    /// delayHide false leaves any hide that is already scheduled in place.
    /// </summary>
    void ShowInfoHint(string Text, bool delayHide = true)
    {
        HideInfoHint();
        _infoHint.text = Text;
        _info.gameObject.SetActive(true);
        if (delayHide)
        {
            CancelInvoke("HideInfoHint");
            Invoke("HideInfoHint", 2);
        }
    }
    void HideInfoHint()
    {
        _info.gameObject.SetActive(false);
    }

    void ShowUpgradeDialog()
    {
        Misc.SetActive(_upgradeDialog, true);
        _upgradeTitle.text = GetLanguage("STR_UPGRADE_TITLE");
        _upgradeBtnText.text = GetLanguage("STR_UPGRADE_BTN_TEXT");
        // The current version comes from Application.version and the latest from
        // ClientConfig.Version. Each is formatted into its localized template.
        _upgradeCurrentVersion.text = string.Format(GetLanguage("STR_UPGRADE_CURRENT_VERSION"), Application.version);
        _upgradeLastVersion.text = string.Format(GetLanguage("STR_UPGRADE_LAST_VERSION"), Singleton<LiveController>.Instance.ClientConfig.Version);
    }

    void CloseUpgradeDialog()
    {
        Misc.SetActive(_upgradeDialog, false);
    }

    /// <summary>
    /// This static hook is attached in DelayStart. It forwards Exception and Error logs, with their
    /// message and stack trace, as ClientException or ClientError. All other log types are ignored.
    /// The empty catch keeps a failed report from throwing out of the log callback.
    /// </summary>
    static void LogMessageReceived(string condition, string stackTrace, UnityEngine.LogType type)
    {
        try
        {
            switch (type)
            {
                case UnityEngine.LogType.Exception:
                    Singleton<LiveController>.Instance.ReportOperation((int)OperationType.ClientException, condition, stackTrace, "", "");
                    break;
                case UnityEngine.LogType.Error:
                    Singleton<LiveController>.Instance.ReportOperation((int)OperationType.ClientError, condition, stackTrace, "", "");
                    break;
            }
        }
        catch
        {
        }
    }

}
