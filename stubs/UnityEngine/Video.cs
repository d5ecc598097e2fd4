// Stands in for part of the Unity engine: UnityEngine.Video (VideoPlayer, VideoClip). No video is decoded; preparing and playing run on the frame loop and raise the player's events.
using System;
using UnityEngine.UI;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1,
    }

    /// <summary>A video asset: only its length is known (0 for a blank placeholder clip).</summary>
    public sealed class VideoClip : Object
    {
        [SerializeField]
        private double m_Length;

        private VideoClip()
        {
        }

        public double length => m_Length;
    }

    /// <summary>
    /// Prepare (for the clip or the url the source names) raises prepareCompleted on the next frame, or
    /// errorReceived when there is nothing to play; Stop, or a new source, url or clip, before then cancels it. Play
    /// prepares first if needed, then plays: started is raised and time advances with the frames. A clip with a
    /// known length raises loopPointReached at its end and then loops (isLooping) or stops; a url's length is
    /// unknown, so it plays until stopped. Pause keeps the time; Stop resets it and unprepares.
    /// </summary>
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        /// <summary>Polled once a frame by the engine's loop until it returns true.</summary>
        private sealed class Ticker : AsyncOperation
        {
            private readonly Func<bool> m_Poll;

            public Ticker(Func<bool> poll)
            {
                m_Poll = poll;
            }

            internal override bool Poll() => m_Poll();
        }

        [SerializeField]
        private VideoSource m_Source = VideoSource.VideoClip;

        [SerializeField]
        private string m_Url = string.Empty;

        // Kept out of the placeholder filling: no clip means nothing to play (and no blank camera or texture).
        [SerializeField]
        private OptionalRef<VideoClip> m_Clip;

        [SerializeField]
        private OptionalRef<Camera> m_TargetCamera;

        [SerializeField]
        private OptionalRef<RenderTexture> m_TargetTexture;

        [SerializeField]
        private bool m_Looping;

        // Bumped by every cancel, so the frame tickers of an older Prepare or Play end.
        private int m_Generation;
        private bool m_Preparing;
        private bool m_Prepared;
        private bool m_Playing;
        private bool m_Paused;
        private bool m_PlayWhenPrepared;

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public VideoSource source
        {
            get => m_Source;
            set
            {
                if (m_Source != value)
                {
                    m_Source = value;
                    Unprepare();
                }
            }
        }

        public string url
        {
            get => m_Url;
            set
            {
                if (m_Url != (value ?? string.Empty))
                {
                    m_Url = value ?? string.Empty;
                    Unprepare();
                }
            }
        }

        public VideoClip clip
        {
            get => m_Clip.value;
            set
            {
                if (m_Clip.value != value)
                {
                    m_Clip.value = value;
                    Unprepare();
                }
            }
        }

        public Camera targetCamera
        {
            get => m_TargetCamera.value;
            set => m_TargetCamera.value = value;
        }

        public RenderTexture targetTexture
        {
            get => m_TargetTexture.value;
            set => m_TargetTexture.value = value;
        }

        public bool isLooping
        {
            get => m_Looping;
            set => m_Looping = value;
        }

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;

        /// <summary>The clip's length; 0 for a url (unknown).</summary>
        public double length => m_Source == VideoSource.VideoClip && m_Clip.value != null ? m_Clip.value.length : 0d;

        public double time { get; set; }

        public void Prepare()
        {
            if (m_Prepared || m_Preparing)
            {
                return;
            }
            m_Preparing = true;
            int generation = m_Generation;
            EngineHost.AddAsyncOperation(new Ticker(() =>
            {
                if (generation != m_Generation || this == null)
                {
                    return true;
                }
                m_Preparing = false;
                bool hasContent = m_Source == VideoSource.Url ? m_Url.Length > 0 : m_Clip.value != null;
                if (!hasContent)
                {
                    m_PlayWhenPrepared = false;
                    errorReceived?.Invoke(this, m_Source == VideoSource.Url ? "No url to play." : "No video clip to play.");
                    return true;
                }
                m_Prepared = true;
                prepareCompleted?.Invoke(this);
                if (m_PlayWhenPrepared && generation == m_Generation && !m_Playing)
                {
                    StartPlayback();
                }
                m_PlayWhenPrepared = false;
                return true;
            }));
        }

        public void Play()
        {
            if (m_Paused || m_Playing)
            {
                m_Paused = false;
            }
            else if (m_Prepared)
            {
                StartPlayback();
            }
            else
            {
                m_PlayWhenPrepared = true;
                Prepare();
            }
        }

        public void Pause()
        {
            if (m_Playing)
            {
                m_Paused = true;
            }
            else
            {
                Prepare();
            }
        }

        public void Stop()
        {
            time = 0d;
            Unprepare();
        }

        /// <summary>Cancels preparation and playback; the next Prepare or Play starts over.</summary>
        private void Unprepare()
        {
            m_Generation++;
            m_Preparing = false;
            m_Prepared = false;
            m_PlayWhenPrepared = false;
            m_Playing = false;
            m_Paused = false;
        }

        private void StartPlayback()
        {
            m_Playing = true;
            int generation = m_Generation;
            started?.Invoke(this);
            EngineHost.AddAsyncOperation(new Ticker(() =>
            {
                if (generation != m_Generation || !m_Playing || this == null)
                {
                    return true;
                }
                if (m_Paused || !isActiveAndEnabled)
                {
                    return false;
                }
                time += Time.deltaTime;
                if (length <= 0d || time < length)
                {
                    return false;
                }
                loopPointReached?.Invoke(this);
                if (generation != m_Generation)
                {
                    return true;
                }
                if (m_Looping)
                {
                    time = 0d;
                    return false;
                }
                time = length;
                m_Playing = false;
                return true;
            }));
        }
    }
}
