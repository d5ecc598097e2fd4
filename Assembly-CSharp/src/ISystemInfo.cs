/// <summary>
/// 系统信息接口
/// </summary>
public interface ISystemInfo
{
    /// <summary>
    /// 获取设备唯一码
    /// </summary>
    string GetDeviceInfo();

    /// <summary>
    /// 获取运营商名字
    /// </summary>
    string GetNetworkOperatorName();

    /// <summary>
    /// Reports whether mobile data is switched on for the device.
    /// </summary>
    bool IsMobileDataEnabled();
}
