/*
 * Int constants, not an enum; values are spaced: 1 for request success, 10 to 12 for resource
 * download, 100 to 105 for log and app events.
 */
namespace AppCore
{
    /// <summary>
    /// 直播操作原因
    /// </summary>
    public static class LiveOperationReason
    {
        public const int RequestLiveSuccess = 1;

        public const int StartDownloadResource = 10;

        public const int DownloadingResource = 11;

        public const int DownloadResourceComplete = 12;

        public const int LogError = 100;
        public const int LogException = 101;
        public const int AppQuit = 102;
        public const int AppEnterFocus = 103;
        public const int AppLeaveFocus = 104;
        public const int AppCrash = 105;
    }
}
