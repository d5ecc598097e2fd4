using UnityEngine;

/// <summary>
/// 分享
/// Shares a picture with a text through the platform's share sheet. Only iOS has one (through
/// IOSNative); on other platforms nothing is shared and a warning is logged, since ISharer has no
/// way to report the failure.
/// </summary>
public class Sharer : ISharer
{
    private static Sharer _instance;

    public static ISharer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Sharer();
            }
            return _instance;
        }
    }

    public void Share(string path, string content)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSNative.Instance.Share(path, content, string.Empty);
        }
        else
        {
            Debug.LogWarning(string.Format("No share target on {0}: {1} ({2})", Application.platform, content, path));
        }
    }
}
