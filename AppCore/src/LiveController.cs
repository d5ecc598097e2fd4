/*
 * Fetches a remote client configuration for the current platform id, OS, app version and device
 * id, and keeps retrying on a timer until a usable reply says the client is running. It then
 * drives upgrades. On Android and iOS it compares versions, and it either downloads and installs
 * an APK or opens the package URL, then quits after a short delay. It also records which game
 * notice was shown in PlayerPrefs and sends best-effort operation reports. Start must run first:
 * it loads LiveConfig, creates both timers and the downloader, and Request reads Config.
 * ClientConfig stays null until a reply is deserialized, so the upgrade and notice methods depend
 * on a prior Request.
 */
using System;
using System.IO;
using System.Web;
using System.Text;
using UnityEngine;
using BaseTypes;
using Common;
using Network;
using Models;
using Live.Models;
using Newtonsoft.Json;

namespace AppCore
{
    /// <summary>
    /// 直播控制器
    /// </summary>
    public class LiveController : Singleton<LiveController>
    {
        /// <summary>
        /// 请求间隔(毫秒)
        /// </summary>
        private const long RequestInterval = 3000;
        /// <summary>
        /// 退出间隔(毫秒)
        /// </summary>
        private const long QuitInterval = 500;

        /// <summary>
        /// 游戏公告ID键
        /// </summary>
        private const string KeyGameNoticeId = "GameNoticeId";

        /// <summary>
        /// 直播配置
        /// </summary>
        public LiveConfig Config { get; private set; }

        /// <summary>
        /// 操作系统
        /// </summary>
        public ClientOperatingSystem OperatingSystem
        {
            get
            {
                // The Windows editor also counts as Windows. Every platform not listed maps to
                // Undefined, for which CheckUpgrade always returns false.
                switch (Application.platform)
                {
                    case RuntimePlatform.WindowsPlayer:
                    case RuntimePlatform.WindowsEditor:
                        return ClientOperatingSystem.Windows;
                    case RuntimePlatform.Android:
                        return ClientOperatingSystem.Android;
                    case RuntimePlatform.IPhonePlayer:
                        return ClientOperatingSystem.iOS;
                }
                return ClientOperatingSystem.Undefined;
            }
        }

        /// <summary>
        /// 客户端配置
        /// </summary>
        public ClientConfig ClientConfig { get; private set; }

        /// <summary>
        /// 请求时的回调
        /// </summary>
        public Action<LiveController> OnRequest { get; set; }
        /// <summary>
        /// 请求成功时的回调
        /// </summary>
        public Action<LiveController> OnRequestSuccess { get; set; }
        /// <summary>
        /// 请求失败时的回调
        /// </summary>
        public Action<LiveController> OnRequestFail { get; set; }

        /// <summary>
        /// 当下载更新包进度时的回调
        /// </summary>
        public Action<LiveController, int> OnDownloadUpgradePackageProgress { get; set; }
        /// <summary>
        /// 当下载更新包失败时的回调
        /// </summary>
        public Action<LiveController> OnDownloadUpgradePackageFail { get; set; }

        /// <summary>
        /// 启动时的处理
        /// </summary>
        public void Start()
        {
            // The config is read from a text asset under Resources rather than fetched, so it is
            // available before any network call.
            var json = Resources.Load<TextAsset>(Path.Combine("Live", "LiveConfig")).text;
            Config = JsonConvert.DeserializeObject<LiveConfig>(json);
            _requestTimer = TimerFactory.Instance.Create(TimerType.System, "LiveController.RequestTimer");
            // The request timer is only turned on after a failed reply or one whose IsRunning is
            // false; with this interval a retry follows 3000 ms later.
            _requestTimer.Interval = RequestInterval;
            _requestTimer.OnTick += RequestTimerTick;

            _upgradePackageDownloader = new FileDownloader();
            _upgradePackageDownloader.OnDownloadSuccess += DownloadSuccess;
            _upgradePackageDownloader.OnDownloadFail += DownloadFail;
            _upgradePackageDownloader.OnDownloadProgress += DownloadProgress;

            _quitTimer = TimerFactory.Instance.Create(TimerType.System, "LiveController.QuitTimer");
            // The quit delay of 500 ms gives the opened URL or install intent time to launch
            // before Application.Quit.
            _quitTimer.Interval = QuitInterval;
            _quitTimer.OnTick += QuitTimeTick;
        }

        /// <summary>
        /// 停止时的处理
        /// </summary>
        public void Stop()
        {
            // Each member is checked before teardown and nulled afterwards, so calling Stop twice,
            // or before Start, does nothing harmful.
            if (_quitTimer != null)
            {
                _quitTimer.Active = false;
                _quitTimer.OnTick -= QuitTimeTick;
                _quitTimer.Destroy();
                _quitTimer = null;
            }

            if (_upgradePackageDownloader != null)
            {
                _upgradePackageDownloader.OnDownloadSuccess -= DownloadSuccess;
                _upgradePackageDownloader.OnDownloadFail -= DownloadFail;
                _upgradePackageDownloader.OnDownloadProgress -= DownloadProgress;
                _upgradePackageDownloader.Dispose();
                _upgradePackageDownloader = null;
            }

            if (_requestTimer != null)
            {
                _requestTimer.Active = false;
                _requestTimer.OnTick -= RequestTimerTick;
                _requestTimer.Destroy();
                _requestTimer = null;
            }
        }

        /// <summary>
        /// 请求远端数据
        /// </summary>
        public void Request()
        {
            OnRequest?.Invoke(this);

            // The editor sends an empty version string instead of the project version.
            var version = Application.isEditor ? string.Empty : Application.version;
            WebRequest request = new WebRequest();
            // ServerUrl is a format string whose placeholders 0 to 3 receive the platform id, the
            // OS enum name, the version and the device id.
            request.Url = string.Format(Config.ServerUrl, Config.PlatformId, OperatingSystem, version, AppUniqueId.Value);
            WebClient.Get(request, (success, responseData) =>
            {
                if (success)
                {
                    try
                    {
                        ClientConfig = JsonConvert.DeserializeObject<ClientConfig>(responseData);
                        OnRequestSuccess?.Invoke(this);
                        // When the server is not running, the timer fires after 3000 ms, switches
                        // itself off and calls Request again, looping until IsRunning is true.
                        if (!ClientConfig.IsRunning)
                        {
                            _requestTimer.Active = true;
                        }
                    }
                    catch
                    {
                        OnRequestFail?.Invoke(this);
                        // On a deserialization or callback exception, listeners hear of the
                        // failure and a retry is scheduled before the exception is rethrown out of
                        // the callback.
                        _requestTimer.Active = true;
                        throw;
                    }
                }
                else
                {
                    OnRequestFail?.Invoke(this);
                    // A transport failure is also retried on the same 3000 ms timer.
                    _requestTimer.Active = true;
                }
            });
        }

        /// <summary>
        /// 检测更新
        /// </summary>
        /// <returns>是否有更新</returns>
        public bool CheckUpgrade()
        {
            switch (OperatingSystem)
            {
                case ClientOperatingSystem.Android:
                case ClientOperatingSystem.iOS:
                    // Both versions go through ShortVersion.Parse; only a strictly greater remote
                    // version counts as an upgrade.
                    var clientRemoteVersion = ShortVersion.Parse(ClientConfig.Version);
                    var clientCurrentVersion = ShortVersion.Parse(Application.version);
                    return clientRemoteVersion > clientCurrentVersion;
            }
            return false;
        }

        /// <summary>
        /// 开始更新
        /// </summary>
        public void StartUpgrade()
        {
            // Checking again here makes StartUpgrade a no-op when there is no newer version or the
            // OS is unsupported.
            if (!CheckUpgrade())
            {
                return;
            }
            switch (OperatingSystem)
            {
                case ClientOperatingSystem.Android:
                    if (ClientConfig.EnabledSelfUpgrade)
                    {
                        var packagePath = GetUpgradePackagePath();
                        // Any earlier package is deleted so the download starts from an empty
                        // file.
                        if (File.Exists(packagePath))
                        {
                            File.Delete(packagePath);
                        }
                        // The download runs asynchronously; DownloadSuccess installs the package
                        // and schedules the quit.
                        _upgradePackageDownloader.Start(ClientConfig.PackageUrl, packagePath);
                    }
                    else
                    {
                        // With self-upgrade off, Android behaves like iOS: it opens the package
                        // URL and quits after the delay.
                        Application.OpenURL(ClientConfig.PackageUrl);
                        _quitTimer.Active = true;
                    }
                    break;
                case ClientOperatingSystem.iOS:
                    Application.OpenURL(ClientConfig.PackageUrl);
                    _quitTimer.Active = true;
                    break;
            }
        }

        /// <summary>
        /// 检测是否显示游戏公告
        /// </summary>
        /// <returns>是否显示</returns>
        public bool CheckShowGameNotice()
        {
            // GetInt returns 0 when the key is absent. Example: stored 3 and remote 4 shows the
            // notice; stored 4 and remote 4 shows it only if IsAlwaysShowGameNotice is set.
            if (PlayerPrefs.GetInt(KeyGameNoticeId) != ClientConfig.GameNoticeId || ClientConfig.IsAlwaysShowGameNotice)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 确保游戏公告已显示
        /// </summary>
        public void EnsureShowGameNotice()
        {
            // Storing the current id makes CheckShowGameNotice false until the server publishes a
            // different id.
            PlayerPrefs.SetInt(KeyGameNoticeId, ClientConfig.GameNoticeId);
        }

        /// <summary>
        /// 上报操作
        /// </summary>
        public void ReportOperation(int reason, string remark1 = "", string remark2 = "", string remark3 = "", string remark4 = "")
        {
            try
            {
                // The report is skipped when no client config has arrived yet or it gives no
                // report URL.
                if (ClientConfig != null && !string.IsNullOrEmpty(ClientConfig.ReportOperationUrl))
                {
                    WebRequest request = new WebRequest();
                    // Only the four remark values are URL-encoded as UTF-8; the other values are
                    // inserted as they are.
                    request.Url = string.Format("{0}?platformId={1}&os={2}&device={3}&reason={4}&remark1={5}&remark2={6}&remark3={7}&remark4={8}", ClientConfig.ReportOperationUrl,
                        Config.PlatformId, OperatingSystem, AppUniqueId.Value, reason, HttpUtility.UrlEncode(remark1, Encoding.UTF8),
                        HttpUtility.UrlEncode(remark2, Encoding.UTF8), HttpUtility.UrlEncode(remark3, Encoding.UTF8), HttpUtility.UrlEncode(remark4, Encoding.UTF8));
                    // Together with the surrounding empty catch, this keeps report failures from
                    // reaching the caller.
                    request.IgnoreException = true;
                    WebClient.Get(request);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 获取更新包路径
        /// </summary>
        /// <returns>包路径</returns>
        private string GetUpgradePackagePath()
        {
            switch (OperatingSystem)
            {
                case ClientOperatingSystem.Android:
                    // Only Android has a package path; every other OS gets an empty string.
                    return Path.Combine(Application.persistentDataPath, "Package.apk");
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens the Android package installer for the file at path. It builds a content URI
        /// through FileProvider and starts a view intent from the current Unity activity; any
        /// failure is only logged.
        /// </summary>
        public void InstallApk(string path)
        {
            try
            {
                var cls_FileProvider = new AndroidJavaClass("androidx.core.content.FileProvider");
                var cls_Intent = new AndroidJavaClass("android.content.Intent");
                //指定要做的动作
                string action = cls_Intent.GetStatic<string>("ACTION_VIEW");
                int FlagActivityNewTask = cls_Intent.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
                int FlagGrantReadUriPermission = cls_Intent.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
                //新建一个name为action的意图
                var obj_Intent = new AndroidJavaObject("android.content.Intent", action);
                //调用当前的活动并获得其实例
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                var file = new AndroidJavaObject("java.io.File", path);
                // The FileProvider authority is the application identifier followed by
                // ".fileprovider".
                var uri = cls_FileProvider.CallStatic<AndroidJavaObject>("getUriForFile", obj_Activity, $"{Application.identifier}.fileprovider", file);
                // setFlags replaces any existing flags with the new-task flag, then addFlags adds
                // the read grant so the installer can open the content URI.
                obj_Intent.Call<AndroidJavaObject>("setFlags", FlagActivityNewTask);
                obj_Intent.Call<AndroidJavaObject>("addFlags", FlagGrantReadUriPermission);
                obj_Intent.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive");
                //调用startActivity
                obj_Activity.Call("startActivity", obj_Intent);
            }
            catch (Exception e)
            {
                // A failed install is only logged, and DownloadSuccess still activates the quit
                // timer afterwards.
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// 请求定时器轴向时的处理
        /// </summary>
        /// <param name="sender">发送者</param>
        private void RequestTimerTick(ITimer sender)
        {
            // Switching the timer off first makes each activation produce exactly one Request.
            _requestTimer.Active = false;
            Request();
        }

        /// <summary>
        /// 下载更新包成功时的处理
        /// </summary>
        /// <param name="sender">发送者</param>
        private void DownloadSuccess(FileDownloader sender)
        {
            switch (OperatingSystem)
            {
                case ClientOperatingSystem.Android:
                    var path = GetUpgradePackagePath();
                    InstallApk(path);
                    // The app quits 500 ms after the install intent is started.
                    _quitTimer.Active = true;
                    break;
            }
        }

        /// <summary>
        /// 下载更新包失败时的处理
        /// </summary>
        /// <param name="sender">发送者</param>
        private void DownloadFail(FileDownloader sender)
        {
            OnDownloadUpgradePackageFail?.Invoke(this);
        }

        /// <summary>
        /// 下载更新包进度时的处理
        /// </summary>
        /// <param name="sender">发送者</param>
        private void DownloadProgress(FileDownloader sender)
        {
            // The percentage is read from the downloader on each progress event and forwarded as
            // is.
            OnDownloadUpgradePackageProgress?.Invoke(this, _upgradePackageDownloader.DownloadedPercent);
        }

        /// <summary>
        /// 定时退出
        /// </summary>
        /// <param name="sender">发送者</param>
        private void QuitTimeTick(ITimer sender)
        {
            // The timer is switched off before quitting so it cannot tick again.
            _quitTimer.Active = false;
            Application.Quit();
        }

        /// <summary>
        /// 请求定时器
        /// </summary>
        private ITimer _requestTimer;

        /// <summary>
        /// 下载器
        /// </summary>
        private FileDownloader _upgradePackageDownloader;

        /// <summary>
        /// 退出定时器
        /// </summary>
        private ITimer _quitTimer;
    }
}
