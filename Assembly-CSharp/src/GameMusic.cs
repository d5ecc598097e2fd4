using AppCore.Common;
using UnityEngine;

/// <summary>
/// 背景音乐
/// Plays one looping background music at a time, loaded by resource path (e.g.
/// "Art/Music/MainBgm_loop", Map.Bgm, PVEChapter.BgmPath). Its volume follows
/// CustomConfig.MusicVolume. The scene may hold one; otherwise GetInstance creates one that
/// survives scene loads, so the music goes on across views.
/// </summary>
public class GameMusic : SceneAudio<GameMusic>
{
    /// <summary>
    /// Path of the music playing, or null when stopped.
    /// </summary>
    private string _playingPath;

    protected override bool Loop => true;

    protected override float Volume => CustomConfig.MusicVolume;

    private void Awake()
    {
        CustomConfig.OnMusicVolumeChange += OnVolumeChange;
    }

    private void OnDestroy()
    {
        CustomConfig.OnMusicVolumeChange -= OnVolumeChange;
        ForgetInstance();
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
