/*
 * True when the current platform's Id equals 2.
 */
using AppCore;

public static class PlatformManagerExtension
{
    public static bool IsPress(this PlatformManager src)
    {
        return src.CurrentPlatform.Id == 2;
    }
}
