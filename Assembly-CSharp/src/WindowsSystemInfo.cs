/// <summary>
/// Answers each device query with an empty string or false; it serves Windows and every other
/// non-mobile build.
/// </summary>
public class WindowsSystemInfo : ISystemInfo
{
    public string GetDeviceInfo()
    {
        return string.Empty;
    }

    public string GetNetworkOperatorName()
    {
        return string.Empty;
    }

    public bool IsMobileDataEnabled()
    {
        return false;
    }
}
