/// <summary>
/// Answers every device query with an empty string or false, without asking the device.
/// </summary>
public class IOSSystemInfo : ISystemInfo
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
