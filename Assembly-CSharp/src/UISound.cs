using AppCore.Common;
using UnityEngine;

/// <summary>
/// 界面音效
/// Plays short UI sounds on one shared AudioSource whose volume follows CustomConfig.SoundVolume.
/// The scene may hold one (with its button clips set); otherwise GetInstance creates one that
/// survives scene loads.
/// </summary>
public class UISound : SceneAudio<UISound>
{
    [SerializeField]
    private AudioClip _buttonClick;

    [SerializeField]
    private AudioClip _buttonMouseEnter;

    protected override bool Loop => false;

    protected override float Volume => CustomConfig.SoundVolume;

    private void Awake()
    {
        CustomConfig.OnSoundVolumeChange += OnVolumeChange;
    }

    private void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnVolumeChange;
        ForgetInstance();
    }

    public void ButtonClick()
    {
        PlayOneShot(_buttonClick);
    }

    public void ButtonMouseEnter()
    {
        PlayOneShot(_buttonMouseEnter);
    }

    /// <summary>
    /// Plays the clip once over whatever is playing; volumeScale scales the sound volume. A null
    /// clip is ignored.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
    {
        if (clip == null)
        {
            return;
        }
        Source.volume = CustomConfig.SoundVolume;
        Source.PlayOneShot(clip, volumeScale);
    }

    /// <summary>
    /// Plays the clip at a resource path (e.g. PropsSkillDefine.HitSound) once.
    /// </summary>
    public void PlayOneShot(string resPath, float volumeScale = 1f)
    {
        if (string.IsNullOrEmpty(resPath))
        {
            return;
        }
        var clip = ResourcePool.LoadResource<AudioClip>(resPath);
        if (clip == null)
        {
            Debug.LogWarning("SoundRes is Null：" + resPath);
            return;
        }
        PlayOneShot(clip, volumeScale);
    }
}
