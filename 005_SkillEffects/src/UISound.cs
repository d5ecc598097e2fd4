using AppCore.Common;
using UnityEngine;

/// <summary>
/// 界面音效
/// Plays short UI sounds on one shared AudioSource whose volume follows CustomConfig.SoundVolume.
/// The scene may hold one (with its button clips set); otherwise GetInstance creates one that
/// survives scene loads.
/// </summary>
public class UISound : MonoBehaviour
{
    [SerializeField]
    private AudioClip _buttonClick;

    [SerializeField]
    private AudioClip _buttonMouseEnter;

    private AudioSource _audioSource;

    private static UISound _instance;

    public static UISound GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<UISound>();
            if (_instance == null)
            {
                GameObject go = new GameObject(nameof(UISound));
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<UISound>();
            }
        }
        return _instance;
    }

    private AudioSource Source
    {
        get
        {
            if (_audioSource == null)
            {
                _audioSource = GetComponent<AudioSource>();
                if (_audioSource == null)
                {
                    _audioSource = gameObject.AddComponent<AudioSource>();
                }
                _audioSource.playOnAwake = false;
                _audioSource.loop = false;
                _audioSource.volume = CustomConfig.SoundVolume;
            }
            return _audioSource;
        }
    }

    private void Awake()
    {
        CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
    }

    private void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
        if (_instance == this)
        {
            _instance = null;
        }
    }

    private void OnSoundVolumeChange(float volume)
    {
        Source.volume = volume;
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
