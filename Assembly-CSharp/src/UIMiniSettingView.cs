/*
 * Binds the sound, music, quality and geo toggles to CustomConfig in both directions. On open the
 * toggles take the current values without firing their callbacks, and the view subscribes to
 * CustomConfig's change events; it unsubscribes when closing completes. Toggle callbacks write 1
 * or 0 for volumes, 5 or 0 for quality and the flag for geo, and config events set the toggles
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMiniSettingView : UIBaseView
{
    public static string VIEW_NAME = "UIMiniSettingView";
    [SerializeField]
    private Toggle m_sound;

    [SerializeField]
    private Toggle m_music;

    [SerializeField]
    private Toggle m_quality;

    [SerializeField]
    private Toggle m_geo;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // On open only an exact volume of 1 counts as on, while the change events accept 0.9 and
        // above; a volume of 0.95 shows off here but on after an event.
        m_sound.SetIsOnWithoutNotify(CustomConfig.SoundVolume == 1);
        m_music.SetIsOnWithoutNotify(CustomConfig.MusicVolume == 1);
        m_quality.SetIsOnWithoutNotify(CustomConfig.QualityLevel > 0);
        m_geo.SetIsOnWithoutNotify(CustomConfig.Geo);

        CustomConfig.OnSoundVolumeChange += CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange += CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent += CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent += CustomConfig_OnGeoPrivilegeChangedEvent;
    }

    protected override void DoCloseComplete()
    {
        // The config events are static, so without these removals they would keep calling into a
        // closed view.
        CustomConfig.OnSoundVolumeChange -= CustomConfig_OnSoundVolumeChange;
        CustomConfig.OnMusicVolumeChange -= CustomConfig_OnMusicVolumeChange;
        CustomConfig.OnQualityLevelChangedEvent -= CustomConfig_OnQualityLevelChangedEvent;
        CustomConfig.OnGeoPrivilegeChangedEvent -= CustomConfig_OnGeoPrivilegeChangedEvent;
        base.DoCloseComplete();
    }

    private void CustomConfig_OnGeoPrivilegeChangedEvent(bool value)
    {
        m_geo.isOn = value;

    }

    private void CustomConfig_OnQualityLevelChangedEvent(int value)
    {
        m_quality.isOn = value > 0;
    }

    private void CustomConfig_OnMusicVolumeChange(float value)
    {
        m_music.isOn = value >= 0.9f;
    }

    private void CustomConfig_OnSoundVolumeChange(float value)
    {
        m_sound.isOn = value >= 0.9f;
    }

    public void OnMusicValueChange(bool isOn)
    {
        CustomConfig.MusicVolume = isOn ? 1f : 0f;
    }

    public void OnSoundValueChange(bool isOn)
    {
        CustomConfig.SoundVolume = isOn ? 1f : 0f;
    }

    public void OnQualityChange(bool isOn)
    {
        // On writes level 5; any level above 0 reads back as on.
        CustomConfig.QualityLevel = isOn ? 5 : 0;
    }

    public void OnGeoChange(bool isOn)
    {
        CustomConfig.Geo = isOn;
    }

}
