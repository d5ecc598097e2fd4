using AppCore.Common;
using UnityEngine;

/// <summary>
/// 背景音乐
/// Plays one looping background music at a time, loaded by resource path (e.g.
/// "Art/Music/MainBgm_loop", Map.Bgm, PVEChapter.BgmPath). Its volume follows
/// CustomConfig.MusicVolume. The scene may hold one; otherwise GetInstance creates one that
/// survives scene loads, so the music goes on across views.
/// </summary>
public class GameMusic : MonoBehaviour
{
    private AudioSource _audioSource;

    private static GameMusic _instance;

    /// <summary>
    /// Path of the music playing, or null when stopped.
    /// </summary>
    private string _playingPath;

    public static GameMusic GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<GameMusic>();
            if (_instance == null)
            {
                GameObject go = new GameObject(nameof(GameMusic));
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<GameMusic>();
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
                _audioSource.loop = true;
                _audioSource.volume = CustomConfig.MusicVolume;
            }
            return _audioSource;
        }
    }

    private void Awake()
    {
        CustomConfig.OnMusicVolumeChange += OnMusicVolumeChange;
    }

    private void OnDestroy()
    {
        CustomConfig.OnMusicVolumeChange -= OnMusicVolumeChange;
        if (_instance == this)
        {
            _instance = null;
        }
    }

    private void OnMusicVolumeChange(float volume)
    {
        Source.volume = volume;
    }

    /// <summary>
    /// Plays the music at the path in a loop. The music already playing goes on without a
    /// restart; an empty path or a missing clip leaves the current music playing.
    /// </summary>
    public void Play(string resPath)
    {
        if (string.IsNullOrEmpty(resPath))
        {
            return;
        }
        if (resPath == _playingPath)
        {
            return;
        }

        var clip = ResourcePool.LoadResource<AudioClip>(resPath);
        if (clip == null)
        {
            Debug.LogWarning("MusicRes is Null：" + resPath);
            return;
        }

        _playingPath = resPath;
        Source.Stop();
        Source.clip = clip;
        Source.loop = true;
        Source.volume = CustomConfig.MusicVolume;
        Source.Play();
    }

    public void Stop()
    {
        _playingPath = null;
        Source.Stop();
    }
}
