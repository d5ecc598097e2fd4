// Stand-in for DOTween's DOTween class: settings, DOTween.To/Sequence, and the hidden object whose Update advances every tween each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum AutoPlay
    {
        None,
        AutoPlaySequences,
        AutoPlayTweeners,
        All,
    }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    /// <summary>
    /// The frame pump drives tweens: the first tween (or DOTween.Init) makes a hidden DontDestroyOnLoad GameObject
    /// "[DOTween]" whose DOTweenComponent advances the playing tweens in its Update (Time.deltaTime, or
    /// Time.unscaledDeltaTime for SetUpdate(true)), LateUpdate (UpdateType.Late) and FixedUpdate (UpdateType.Fixed).
    /// A tween starts moving in the frame after the one that made it, so one of duration 0 completes in the next
    /// pumped frame.
    /// </summary>
    public static class DOTween
    {
        public static readonly string Version = "1.2.000-standin";

        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
        public static float timeScale = 1f;
        public static UpdateType defaultUpdateType = UpdateType.Normal;
        public static bool defaultTimeScaleIndependent;
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool defaultRecyclable;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod;

        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Driver;

        // ---- set-up ----

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            // A null argument leaves the current static value unchanged in this stub, whereas
            // DOTween takes the value saved in its Utility Panel settings.
            if (recycleAllByDefault.HasValue)
            {
                defaultRecyclable = recycleAllByDefault.Value;
            }
            if (useSafeMode.HasValue)
            {
                DOTween.useSafeMode = useSafeMode.Value;
            }
            if (logBehaviour.HasValue)
            {
                DOTween.logBehaviour = logBehaviour.Value;
            }
            EnsureDriver();
            return InitSettings.Instance;
        }

        // ---- making tweens ----

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, FloatPlugin.Instance));
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Register(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, IntPlugin.Instance));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Register(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, Vector2Plugin.Instance));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3Plugin.Instance));
        }

        public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Register(new TweenerCore<Vector4, Vector4, VectorOptions>(getter, setter, endValue, duration, Vector4Plugin.Instance));
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Register(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, QuaternionPlugin.Instance));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Register(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, ColorPlugin.Instance));
        }

        /// <summary>Tweens only the alpha of a color.</summary>
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = To(getter, setter, new Color(0f, 0f, 0f, endValue), duration);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        /// <summary>Tweens one axis of a Vector3 (the others stay as they are).</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> ToAxis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X)
        {
            var end = new Vector3(
                axisConstraint == AxisConstraint.X ? endValue : 0f,
                axisConstraint == AxisConstraint.Y ? endValue : 0f,
                axisConstraint == AxisConstraint.Z ? endValue : 0f);
            var t = To(getter, setter, end, duration);
            t.plugOptions.axisConstraint = axisConstraint;
            return t;
        }

        /// <summary>A virtual tween of a float from one value to another, reported to onVirtualUpdate.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float value = startValue;
            return To(() => value, x =>
            {
                value = x;
                setter(x);
            }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        // ---- internals ----

        internal static T Register<T>(T t) where T : Tween
        {
            EnsureDriver();
            s_Tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t) => s_Tweens.Remove(t);

        private static void EnsureDriver()
        {
            if (s_Driver != null)
            {
                return;
            }
            var go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Driver = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>Kills a tween (optionally completing it first): onKill runs, it leaves the update list, a Sequence's tweens go with it.</summary>
        internal static void KillTween(Tween t, bool complete)
        {
            if (t == null || !t.isActive)
            {
                return;
            }
            if (complete && t.loopCount >= 0)
            {
                TweenExtensions.CompleteTween(t);
                if (!t.isActive)
                {
                    return;
                }
            }
            t.isActive = false;
            t.isPlaying = false;
            s_Tweens.Remove(t);
            t.KillContent();
            Invoke(t.onKill, t);
        }

        /// <summary>A callback's exception is logged (safe mode) and the tween goes on.</summary>
        internal static void Invoke(TweenCallback callback, Tween t)
        {
            if (callback == null)
            {
                return;
            }
            if (!useSafeMode)
            {
                callback();
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        internal static void LogWarning(string message)
        {
            if (logBehaviour != LogBehaviour.ErrorsOnly)
            {
                UnityEngine.Debug.LogWarning("DOTween: " + message);
            }
        }

        /// <summary>One step of every playing top-level tween of that update type.</summary>
        internal static void Update(UpdateType type, float deltaTime, float unscaledDeltaTime)
        {
            int frame = Time.frameCount;
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.isActive || t.sequenceParent != null || t.updateType != type || !t.isPlaying)
                {
                    continue;
                }
                if (type != UpdateType.Manual && t.createdFrame == frame)
                {
                    continue;
                }
                if (useSafeMode && t.target is UnityEngine.Object o && o == null)
                {
                    KillTween(t, false);
                    continue;
                }
                float dt = (t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * t.timeScale * timeScale;
                try
                {
                    Step(t, dt);
                }
                catch (Exception e)
                {
                    if (!useSafeMode)
                    {
                        throw;
                    }
                    UnityEngine.Debug.LogWarning("DOTween: a tween's target or field failed, so the tween was killed: " + e.Message);
                    KillTween(t, false);
                }
            }
        }

        private static void Step(Tween t, float dt)
        {
            if (!t.delayComplete)
            {
                t.elapsedDelay += dt;
                if (t.elapsedDelay < t.delay)
                {
                    return;
                }
                dt = t.elapsedDelay - t.delay;
                t.elapsedDelay = t.delay;
                t.delayComplete = true;
            }
            if (t.isBackwards)
            {
                t.GotoFull(t.fullPosition - dt);
                if (t.isActive && t.fullPosition <= 0f)
                {
                    t.isPlaying = false;
                    Invoke(t.onRewind, t);
                }
                return;
            }
            t.GotoFull(t.fullPosition + dt);
            if (t.isActive && t.isComplete)
            {
                if (t.autoKill)
                {
                    KillTween(t, false);
                }
                else
                {
                    t.isPlaying = false;
                }
            }
        }

        private sealed class InitSettings : IDOTweenInit
        {
            internal static readonly InitSettings Instance = new InitSettings();

            /// <summary>
            /// Both capacities are ignored and the object returns itself, while DOTween resizes its
            /// tweener and sequence pools to them.
            /// </summary>
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden behaviour that the frame pump runs: it advances the tweens (see DOTween).</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update() => DOTween.Update(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);

        private void LateUpdate() => DOTween.Update(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime);

        private void FixedUpdate() => DOTween.Update(UpdateType.Fixed, Time.fixedDeltaTime, Time.fixedDeltaTime);
    }
}
