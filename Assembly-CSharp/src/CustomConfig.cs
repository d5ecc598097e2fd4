using System;
using UnityEngine;

/// <summary>
/// 本地设置
/// The player's local settings, kept in PlayerPrefs under keys of the same names. Each setter saves
/// at once and raises its event only when the value really changes, so a view that sets a toggle
/// from the event does not loop.
/// </summary>
public static class CustomConfig
{
    const string KeySoundVolume = "SoundVolume";
    const string KeyMusicVolume = "MusicVolume";
    const string KeyQualityLevel = "QualityLevel";
    const string KeyGeo = "Geo";
    const string KeyRealtimeShadow = "RealtimeShadow";

    /// <summary>
    /// Values before the player changes anything: sound and music on, high quality (the setting
    /// views write 5 for on and 0 for off), no location privilege.
    /// </summary>
    const float DefaultVolume = 1f;
    const int DefaultQualityLevel = 5;
    const bool DefaultGeo = false;

    /// <summary>音效音量变化 (0..1)</summary>
    public static event Action<float> OnSoundVolumeChange;

    /// <summary>音乐音量变化 (0..1)</summary>
    public static event Action<float> OnMusicVolumeChange;

    /// <summary>画质等级变化</summary>
    public static event Action<int> OnQualityLevelChangedEvent;

    /// <summary>定位权限变化</summary>
    public static event Action<bool> OnGeoPrivilegeChangedEvent;

    /// <summary>实时阴影变化</summary>
    public static event Action<bool> OnRealtimeShadowChangedEvent;

    /// <summary>
    /// 音效音量, clamped to 0..1.
    /// </summary>
    public static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat(KeySoundVolume, DefaultVolume); }
        set
        {
            value = Math.Min(1f, Math.Max(0f, value));
            if (value == SoundVolume)
            {
                return;
            }
            PlayerPrefs.SetFloat(KeySoundVolume, value);
            PlayerPrefs.Save();
            OnSoundVolumeChange?.Invoke(value);
        }
    }

    /// <summary>
    /// 音乐音量, clamped to 0..1.
    /// </summary>
    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat(KeyMusicVolume, DefaultVolume); }
        set
        {
            value = Math.Min(1f, Math.Max(0f, value));
            if (value == MusicVolume)
            {
                return;
            }
            PlayerPrefs.SetFloat(KeyMusicVolume, value);
            PlayerPrefs.Save();
            OnMusicVolumeChange?.Invoke(value);
        }
    }

    /// <summary>
    /// 画质等级; 0 is the low setting. Realtime shadows follow it: on above 0, off at 0.
    /// </summary>
    public static int QualityLevel
    {
        get { return PlayerPrefs.GetInt(KeyQualityLevel, DefaultQualityLevel); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value == QualityLevel)
            {
                return;
            }
            // Read before the level is stored, because an unset shadow flag is derived from it.
            bool realtimeShadow = RealtimeShadow;
            PlayerPrefs.SetInt(KeyQualityLevel, value);
            PlayerPrefs.Save();
            OnQualityLevelChangedEvent?.Invoke(value);
            SetRealtimeShadow(value > 0, realtimeShadow);
        }
    }

    /// <summary>
    /// 是否允许获取地理位置
    /// </summary>
    public static bool Geo
    {
        get { return PlayerPrefs.GetInt(KeyGeo, DefaultGeo ? 1 : 0) != 0; }
        set
        {
            if (value == Geo)
            {
                return;
            }
            PlayerPrefs.SetInt(KeyGeo, value ? 1 : 0);
            PlayerPrefs.Save();
            OnGeoPrivilegeChangedEvent?.Invoke(value);
        }
    }

    /// <summary>
    /// 实时阴影; every QualityLevel change sets it (on above 0), and before anything is stored it
    /// follows QualityLevel.
    /// </summary>
    public static bool RealtimeShadow
    {
        get { return PlayerPrefs.GetInt(KeyRealtimeShadow, QualityLevel > 0 ? 1 : 0) != 0; }
        set { SetRealtimeShadow(value, RealtimeShadow); }
    }

    static void SetRealtimeShadow(bool value, bool oldValue)
    {
        PlayerPrefs.SetInt(KeyRealtimeShadow, value ? 1 : 0);
        PlayerPrefs.Save();
        if (value != oldValue)
        {
            OnRealtimeShadowChangedEvent?.Invoke(value);
        }
    }
}
