// Stand-in for part of the Unity engine: audio (AudioSource, AudioClip, AudioListener). No sound is played: the members hold their values, and a source reports playing for its clip's length.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }

    /// <summary>Sound data; a blank placeholder clip has no samples and a length of 0.</summary>
    public sealed class AudioClip : Object
    {
        private float[] m_Data = Array.Empty<float>();

        private AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = Math.Max(0, lengthSamples),
                channels = Math.Max(1, channels),
                frequency = Math.Max(1, frequency),
                m_Data = new float[Math.Max(0, lengthSamples) * Math.Max(1, channels)],
            };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
            {
                int j = start + i;
                data[i] = j >= 0 && j < m_Data.Length ? m_Data[j] : 0f;
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
            {
                int j = start + i;
                if (j >= 0 && j < m_Data.Length)
                {
                    m_Data[j] = data[i];
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Plays nothing. After Play, isPlaying is true until Stop, or until the clip's length has passed (unscaled
    /// time) for a clip that does not loop. PlayOneShot only counts the shots (oneShotCount, for tests).
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;
        private float m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spread { get; set; }
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

        /// <summary>How many PlayOneShot calls this source had (not a Unity member).</summary>
        public int oneShotCount { get; private set; }

        /// <summary>The last clip given to PlayOneShot (not a Unity member).</summary>
        public AudioClip lastOneShotClip { get; private set; }

        private float Elapsed => (m_Paused ? m_PausedAt : Time.unscaledTime) - m_StartTime;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                float length = clip != null ? clip.length : 0f;
                return Elapsed < length / Math.Max(Math.Abs(pitch), 0.0001f);
            }
        }

        public float time
        {
            get
            {
                if (!m_Playing)
                {
                    return 0f;
                }
                float length = clip != null ? clip.length : 0f;
                float t = Elapsed * Math.Abs(pitch);
                return length > 0f && loop ? t % length : Math.Min(t, length);
            }
            set
            {
                m_StartTime = (m_Paused ? m_PausedAt : Time.unscaledTime) - value / Math.Max(Math.Abs(pitch), 0.0001f);
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.unscaledTime;
        }

        public void Play(ulong delay) => Play();

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShotCount++;
            lastOneShotClip = clip;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (m_Playing && !m_Paused)
            {
                m_Paused = true;
                m_PausedAt = Time.unscaledTime;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
