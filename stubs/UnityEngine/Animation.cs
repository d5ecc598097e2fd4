// Stand-in for part of the Unity engine: Animator, Animation, AnimationClip, AnimationState. Nothing is animated: they hold their parameters and states, and a played clip counts as playing for its length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    /// <summary>Like Unity's: a reference that is "false" once the thing it tracks is gone (here: never null-like unless null).</summary>
    public class TrackedReference
    {
        protected TrackedReference()
        {
        }

        public static bool operator ==(TrackedReference x, TrackedReference y) => ReferenceEquals(x, y);
        public static bool operator !=(TrackedReference x, TrackedReference y) => !ReferenceEquals(x, y);

        public static implicit operator bool(TrackedReference exists) => !(exists is null);

        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    /// <summary>An animation's data; a blank placeholder has length 0.</summary>
    public sealed class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
        public bool empty => length <= 0f;
    }

    public sealed class AnimationState : TrackedReference
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// The stub never advances time while a state plays, unlike Unity. IsRunning measures
        /// Time.time from m_StartTime instead, so a 2 s clip at speed 0.5 counts as playing for 4 s
        /// after Play.
        /// </summary>
        public float time { get; set; }
        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }

        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public int layer { get; set; }
        internal float m_StartTime;
    }

    /// <summary>
    /// The legacy animation component. Clips are known by name (AddClip; the default clip under its own name). Play
    /// starts a state; IsPlaying is true until Stop, or until the clip's length has passed (scaled time) unless it loops.
    /// </summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private AnimationState m_Playing;
        private AnimationClip m_Clip;

        public AnimationClip clip
        {
            get => m_Clip;
            set
            {
                m_Clip = value;
                if (value != null && this[value.name] == null)
                {
                    AddClip(value, value.name);
                }
            }
        }

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (var state in m_States)
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                return;
            }
            RemoveClip(newName);
            m_States.Add(new AnimationState(clip, newName) { wrapMode = clip.wrapMode });
        }

        public void RemoveClip(string clipName)
        {
            m_States.RemoveAll(s => s.name == clipName);
        }

        public void RemoveClip(AnimationClip clip)
        {
            m_States.RemoveAll(s => ReferenceEquals(s.clip, clip));
        }

        public bool isPlaying => m_Playing != null && IsRunning(m_Playing);

        public bool IsPlaying(string name)
        {
            var state = this[name];
            return state != null && ReferenceEquals(state, m_Playing) && IsRunning(state);
        }

        private bool IsRunning(AnimationState state)
        {
            var mode = state.wrapMode != WrapMode.Default ? state.wrapMode : wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
            {
                return true;
            }
            return Time.time - state.m_StartTime < state.length / Math.Max(Math.Abs(state.speed), 0.0001f);
        }

        public bool Play() => m_Clip != null ? Play(m_Clip.name) : false;

        /// <summary>
        /// The PlayMode is ignored, so StopAll and StopSameLayer both just swap the one playing
        /// state. Unity stops by layer or all states as the mode says.
        /// </summary>
        public bool Play(PlayMode mode) => Play();

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null)
            {
                return false;
            }
            if (m_Playing != null)
            {
                m_Playing.enabled = false;
            }
            m_Playing = state;
            state.enabled = true;
            state.weight = 1f;
            state.time = 0f;
            state.m_StartTime = Time.time;
            return true;
        }

        public bool Play(string animation, PlayMode mode) => Play(animation);

        /// <summary>
        /// CrossFade switches at once with Play, ignoring fadeLength and mode. Unity blends the
        /// weights over the fade length.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);

        public void Stop()
        {
            if (m_Playing != null)
            {
                m_Playing.enabled = false;
                m_Playing.time = 0f;
            }
            m_Playing = null;
        }

        public void Stop(string name)
        {
            if (m_Playing != null && m_Playing.name == name)
            {
                Stop();
            }
        }

        public void Rewind()
        {
            foreach (var state in m_States)
            {
                state.time = 0f;
                state.m_StartTime = Time.time;
            }
        }

        public void Rewind(string name)
        {
            var state = this[name];
            if (state != null)
            {
                state.time = 0f;
                state.m_StartTime = Time.time;
            }
        }

        public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
    }

    /// <summary>
    /// Holds the parameters (bool, float, int, trigger). No state machine runs: Play and CrossFade change nothing.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly HashSet<int> m_Triggers = new HashSet<int>();

        /// <summary>A stable hash of the name (not Unity's CRC, but the same for the same text).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name ?? string.Empty)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void SetBool(string name, bool value) => m_Bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => m_Bools.TryGetValue(id, out var v) && v;

        public void SetFloat(string name, float value) => m_Floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => m_Floats.TryGetValue(id, out var v) ? v : 0f;

        public void SetInteger(string name, int value) => m_Ints[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => m_Ints.TryGetValue(id, out var v) ? v : 0;

        /// <summary>
        /// No transition ever consumes a trigger here, so it stays set until ResetTrigger. In Unity
        /// a trigger is cleared when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => m_Triggers.Add(StringToHash(name));
        public void SetTrigger(int id) => m_Triggers.Add(id);
        public void ResetTrigger(string name) => m_Triggers.Remove(StringToHash(name));
        public void ResetTrigger(int id) => m_Triggers.Remove(id);

        public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
    }
}
