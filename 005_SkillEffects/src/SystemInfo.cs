public static class SystemInfo
{
    public static ISystemInfo Instance
    {
        get;
        private set;
    }

    static SystemInfo()
    {
#if UNITY_ANDROID
        Instance = new AndroidSystemInfo();
#elif UNITY_IOS
        Instance = new IOSSystemInfo();
#elif UNITY_STANDALONE_WIN
        Instance = new WindowsSystemInfo();
#endif
    }
}
