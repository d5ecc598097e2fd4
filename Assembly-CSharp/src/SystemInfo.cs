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
#else
        // Any other platform (a desktop player off Windows, the .NET build) has no device queries
        // either, so it answers like Windows: empty names and no mobile data.
        Instance = new WindowsSystemInfo();
#endif
    }
}
