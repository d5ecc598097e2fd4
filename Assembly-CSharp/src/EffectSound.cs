/*
 * Plays sound effects for a game object. One-shot clips share one AudioSource. Each looping clip
 * gets its own AudioSource, instantiated from the m_LoopAudioPlayer prefab and parented under this
 * transform. Loops are keyed by resource path and reference counted, so several callers can start
 * the same loop, and it stops only after each start has a matching StopLoopPlayer. Play and the
 * volume handlers use m_AudioSource, which Init finds or adds. While the component is enabled,
 * volumes follow CustomConfig.SoundVolume through its change event. Outside the editor they are
 * also reapplied on enable and when focus returns.
 */
using UnityEngine;
using System.Collections.Generic;
using AppCore.Common;

public class EffectSound : MonoBehaviour
{
    public AudioSource m_AudioSource;
    public GameObject m_LoopAudioPlayer;
    /// <summary>
    /// Loop sources by resource path. Entries are not removed on stop, so a later LoopPlayer for
    /// the same path reuses the stopped source.
    /// </summary>
    private Dictionary<string, AudioSource> m_LoopPlayerDic;
    /// <summary>
    /// Number of unmatched LoopPlayer calls per path. The loop is meant to sound while this is
    /// above zero.
    /// </summary>
    private Dictionary<string, int> m_ReferenceCount;
    void Awake()
    {
        m_LoopPlayerDic = new Dictionary<string, AudioSource>();
        m_ReferenceCount = new Dictionary<string, int>();
    }

    public void Init()
    {
        m_AudioSource = GetComponent(typeof(AudioSource)) as AudioSource;
        if (m_AudioSource == null)
        {
            m_AudioSource = this.gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        }
        m_AudioSource.rolloffMode = AudioRolloffMode.Custom;
        m_AudioSource.maxDistance = 40;
    }

    public void Play(string Res)
    {
        if (Res.Length == 0) return;
        m_AudioSource.volume = CustomConfig.SoundVolume;
        var clip = ResourcePool.LoadResource(Res, typeof(AudioClip));
        AudioClip soundClip = null;
        if (clip != null)
        {
            soundClip = clip as AudioClip;

        }
        else
        {
            Debug.LogError("SoundRes is Null：" + Res);
        }
        if (soundClip != null)
        {
            // PlayOneShot lets overlapping effects share the one source, scaled by the same volume
            // setting.
            m_AudioSource.PlayOneShot(soundClip, CustomConfig.SoundVolume);
        }
    }

    public void LoopPlayer(string Res)
    {
        if (Res.Length == 0)
        {
            return;
        }
        var clip = ResourcePool.LoadResource(Res, typeof(AudioClip));
        AudioClip soundClip = null;
        if (clip != null)
        {
            soundClip = clip as AudioClip;
        }
        else
        {
            Debug.LogError("SoundRes is Null：" + Res);
            return;
        }

        AudioSource audioSource;
        // Known path: raise the count. From 0 it becomes 1, falls through and restarts the clip.
        // From 1 it becomes 2 and returns, leaving the running loop untouched.
        if (m_LoopPlayerDic.ContainsKey(Res))
        {
            audioSource = m_LoopPlayerDic[Res];
            int num = m_ReferenceCount[Res] + 1;
            m_ReferenceCount[Res] = num;
            if (num > 1)
            {
                return;
            }
        }
        else
        {
            //新建AudioSource,用于循环播放
            if (m_LoopAudioPlayer == null)
            {
                return;
            }
            GameObject player = Object.Instantiate(m_LoopAudioPlayer);
            AudioSource audio = player.GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.rolloffMode = AudioRolloffMode.Custom;
                audio.maxDistance = 100;
            }
            player.transform.parent = this.transform;
            player.transform.localPosition = Vector3.zero;
            player.transform.localRotation = Quaternion.Euler(0, 0, 0);
            audioSource = player.GetComponent(typeof(AudioSource)) as AudioSource;
            if (audioSource == null)
            {
                return;
            }
            audioSource.loop = true;
            m_LoopPlayerDic.Add(Res, audioSource);
            // A new loop starts at count 1 and falls through to play.
            m_ReferenceCount.Add(Res, 1);

        }
        if (soundClip != null)
        {
            audioSource.clip = soundClip;
            audioSource.Play();
        }
    }

    public void StopLoopPlayer(string Res)
    {
        if (!m_LoopPlayerDic.ContainsKey(Res))
        {
            return;
        }
        // Only the call that brings the count to exactly 0 stops the audio. For example, two
        // starts give 2, the first stop leaves 1 and returns, and the second reaches 0 and stops.
        int num = m_ReferenceCount[Res] - 1;
        m_ReferenceCount[Res] = num;
        if (num != 0)
        {
            return;
        }
        AudioSource audio = m_LoopPlayerDic[Res];
        if (audio != null)
        {
            audio.Stop();
        }
    }

    private void LoopAudioPlayerVolume(float Value)
    {
        List<AudioSource> audios = new List<AudioSource>(m_LoopPlayerDic.Values);
        for (int i = 0; i < audios.Count; ++i)
        {
            audios[i].volume = Value;
        }
    }

    void OnSoundVolumeChange(float Value)
    {
        if (m_AudioSource != null)
        {
            m_AudioSource.volume = Value;
            LoopAudioPlayerVolume(Value);
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!Application.isEditor)
        {
            if (focusStatus)
            {
                float Value = CustomConfig.SoundVolume;
                m_AudioSource.volume = Value;
                LoopAudioPlayerVolume(Value);
            }

        }
    }

    void OnEnable()
    {
        CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
        if (!Application.isEditor)
        {
            float Value = CustomConfig.SoundVolume;
            m_AudioSource.volume = Value;
            LoopAudioPlayerVolume(Value);
        }
    }

    void OnDisable()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }

    void OnApplicationQuit()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }
    void OnDestroy()
    {
        CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
    }
}
