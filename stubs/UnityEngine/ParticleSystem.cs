// Stand-in for part of the Unity engine: ParticleSystem. No particles are simulated: it holds its play state (playing counts for its duration unless it loops).
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;

        /// <summary>The system's length in seconds and whether it loops (Unity keeps them in its main module).</summary>
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;

        public bool isPlaying => m_Playing && !m_Paused && (loop || time < duration);
        public bool isPaused => m_Paused;

        public float time => m_Playing ? (m_Paused ? m_PausedAt : Time.time) - m_StartTime : 0f;

        private void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren || gameObject == null)
            {
                action(this);
                return;
            }
            foreach (var ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                action(ps);
            }
        }

        public void Play() => Play(true);

        /// <summary>Starts (or resumes, when paused) this system and, withChildren, those below it.</summary>
        public void Play(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                if (ps.m_Paused)
                {
                    ps.m_StartTime = Time.time - (ps.m_PausedAt - ps.m_StartTime);
                }
                else
                {
                    ps.m_StartTime = Time.time;
                }
                ps.m_Playing = true;
                ps.m_Paused = false;
            });
        }

        private float m_PausedAt;

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
            });
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            ForEach(withChildren, ps =>
            {
                if (ps.m_Playing && !ps.m_Paused)
                {
                    ps.m_Paused = true;
                    ps.m_PausedAt = Time.time;
                }
            });
        }

        public void Clear() => Clear(true);

        public void Clear(bool withChildren)
        {
        }
    }
}
