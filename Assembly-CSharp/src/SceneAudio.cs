/*
 * Each closed type T has its own static instance, so the two kinds of audio never share one. The
 * AudioSource is set up on the first use of Source, which reads Loop and Volume only then; later
 * volume changes must go through OnVolumeChange, and ForgetInstance lets the next GetInstance
 * search or create again.
 */
using AppCore.Common;
using UnityEngine;

/// <summary>
/// What GameMusic and UISound share: one AudioSource whose volume follows a CustomConfig volume.
/// The scene may hold the component; otherwise GetInstance creates one that survives scene loads.
/// </summary>
public abstract class SceneAudio<T> : MonoBehaviour where T : SceneAudio<T>
{
    private AudioSource _audioSource;

    private static T _instance;

    protected abstract bool Loop { get; }

    protected abstract float Volume { get; }

    public static T GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<T>();
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
        }
        return _instance;
    }

    protected AudioSource Source
    {
        get
        {
            // Loop and Volume are applied only here, when the source is first fetched or added, so
            // an AudioSource already on the object has those settings overwritten.
            if (_audioSource == null)
            {
                _audioSource = GetComponent<AudioSource>();
                if (_audioSource == null)
                {
                    _audioSource = gameObject.AddComponent<AudioSource>();
                }
                _audioSource.playOnAwake = false;
                _audioSource.loop = Loop;
                _audioSource.volume = Volume;
            }
            return _audioSource;
        }
    }

    protected void OnVolumeChange(float volume)
    {
        Source.volume = volume;
    }

    protected void ForgetInstance()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
