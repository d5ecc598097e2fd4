/*
 * Answers device queries on Android by calling the native Java object's method of the same name.
 * In the editor it skips that call, returning empty strings and reporting mobile data as disabled.
 */
using UnityEngine;

public class AndroidSystemInfo : ISystemInfo
{
    public string GetDeviceInfo()
    {
        if (!Application.isEditor)
        {
            return AndroidNative.Instance.JavaObject.Call<string>("getDeviceInfo");
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetNetworkOperatorName()
    {
        if (!Application.isEditor)
        {
            return AndroidNative.Instance.JavaObject.Call<string>("getNetworkOperatorName");
        }
        else
        {
            return string.Empty;
        }
    }

    public bool IsMobileDataEnabled()
    {
        if (Application.isEditor)
            return false;

        return AndroidNative.Instance.JavaObject.Call<bool>("isMobileDataEnabled");
    }
}
