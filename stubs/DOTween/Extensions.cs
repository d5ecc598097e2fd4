// Stand-in for DOTween's TweenSettingsExtensions (SetX/OnX/Sequence building) and TweenExtensions (Play/Pause/Kill/Restart/Rewind and the queries).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // ---- settings ----

        public static T SetAutoKill<T>(this T t) where T : Tween => SetAutoKill(t, true);

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.id = objectId;
            }
            return t;
        }

        public static T SetId<T>(this T t, string stringId) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.stringId = stringId;
                t.id = stringId;
            }
            return t;
        }

        public static T SetId<T>(this T t, int intId) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.intId = intId;
                t.id = intId;
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.target = target;
            }
            return t;
        }

        /// <summary>loops -1 is endless; 0 counts as 1. Only before the tween has started.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && t.isActive && !t.startupDone)
            {
                t.loopCount = loops < 0 ? -1 : Math.Max(1, loops);
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.isActive && !t.startupDone)
            {
                t.loopCount = loops < 0 ? -1 : Math.Max(1, loops);
                t.loopKind = loopType;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.easeType = ease;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = overshoot;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.easeType = ease;
                t.easeOvershootOrAmplitude = amplitude;
                t.easePeriod = period;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.customEase = customEase;
            }
            return t;
        }

        public static T SetRecyclable<T>(this T t) where T : Tween => SetRecyclable(t, true);

        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.isRecyclable = recyclable;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => SetUpdate(t, DOTween.defaultUpdateType, isIndependentUpdate);

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween => SetUpdate(t, updateType, DOTween.defaultTimeScaleIndependent);

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.updateType = updateType;
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        /// <summary>Seconds before the tween starts (inside a Sequence it shifts the tween on the timeline).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.isActive && !t.startupDone)
            {
                t.delay = Math.Max(0f, delay);
                t.delayComplete = t.delay <= 0f;
            }
            return t;
        }

        /// <summary>The end value is added to the start value (taken when the tween starts).</summary>
        public static T SetRelative<T>(this T t) where T : Tween => SetRelative(t, true);

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null && t.isActive && !t.startupDone)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        public static T SetSpeedBased<T>(this T t) where T : Tween => SetSpeedBased(t, true);

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.isSpeedBased = isSpeedBased;
            }
            return t;
        }

        // ---- callbacks ----

        /// <summary>Runs once, the first time the tween moves (after its delay).</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.onUpdate = action;
            }
            return t;
        }

        /// <summary>Runs once when the tween reaches its end (never for endless loops).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.isActive)
            {
                t.onComplete = action;
            }
            return t;
        }

        // ---- sequences ----

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && t != null && s.CanAdd(t))
            {
                s.InsertTween(s.LoopDuration, t);
            }
            return s;
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s != null && t != null && s.CanAdd(t))
            {
                s.Shift(t.delay + t.LengthInSequence);
                s.InsertTween(0f, t);
            }
            return s;
        }

        /// <summary>At the start time of the tween placed last (Append, Insert, Prepend or Join).</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && t != null && s.CanAdd(t))
            {
                s.InsertTween(s.LastInsertTime, t);
            }
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && t != null && s.CanAdd(t))
            {
                s.InsertTween(Math.Max(0f, atPosition), t);
            }
            return s;
        }

        // ---- tweener options ----

        public static Tweener SetOptions(this TweenerCore<float, float, FloatOptions> t, bool snapping)
        {
            if (t != null && t.isActive)
            {
                t.plugOptions.snapping = snapping;
            }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector2, Vector2, VectorOptions> t, bool snapping)
        {
            if (t != null && t.isActive)
            {
                t.plugOptions.snapping = snapping;
            }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, bool snapping)
        {
            if (t != null && t.isActive)
            {
                t.plugOptions.snapping = snapping;
            }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            if (t != null && t.isActive)
            {
                t.plugOptions.axisConstraint = axisConstraint;
                t.plugOptions.snapping = snapping;
            }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Color, Color, ColorOptions> t, bool alphaOnly)
        {
            if (t != null && t.isActive)
            {
                t.plugOptions.alphaOnly = alphaOnly;
            }
            return t;
        }

        /// <summary>Makes the tween go from the given value (or, relative, from current plus it) to the value it had.</summary>
        public static TweenerCore<T1, T2, TPlugOptions> From<T1, T2, TPlugOptions>(this TweenerCore<T1, T2, TPlugOptions> t, bool isRelative = false)
            where TPlugOptions : struct, IPlugOptions
        {
            return From(t, t.endValue, true, isRelative);
        }

        public static TweenerCore<T1, T2, TPlugOptions> From<T1, T2, TPlugOptions>(this TweenerCore<T1, T2, TPlugOptions> t, T2 fromValue, bool setImmediately = true, bool isRelative = false)
            where TPlugOptions : struct, IPlugOptions
        {
            if (t == null || !t.isActive || t.startupDone)
            {
                return t;
            }
            var current = t.plugin.ConvertToStartValue(t, t.getter());
            var from = isRelative ? t.plugin.Add(current, fromValue) : fromValue;
            t.isFrom = true;
            t.isRelative = false;
            t.startupDone = true;
            t.startValue = from;
            t.endValue = current;
            t.changeValue = t.plugin.Subtract(current, from);
            if (setImmediately)
            {
                t.ApplyFactor(0f);
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        // ---- control ----

        /// <summary>Goes to the end (OnComplete runs if it has not), then, with autoKill, kills the tween.</summary>
        public static void Complete(this Tween t) => Complete(t, false);

        /// <summary>
        /// The withCallbacks argument is ignored in this stub; in DOTween it matters for Sequences,
        /// deciding whether the Sequence's internal callbacks fire while it is completed.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (CompleteTween(t) && t.autoKill && t.sequenceParent == null)
            {
                DOTween.KillTween(t, false);
            }
        }

        internal static bool CompleteTween(Tween t)
        {
            if (t == null || !t.isActive || t.loopCount < 0 || t.sequenceParent != null)
            {
                return false;
            }
            if (t.isComplete && !t.isBackwards)
            {
                return false;
            }
            t.delayComplete = true;
            t.isBackwards = false;
            t.GotoFull(t.FullDuration);
            if (t.isActive)
            {
                t.isPlaying = false;
            }
            return true;
        }

        public static void Flip(this Tween t)
        {
            if (t != null && t.isActive && t.sequenceParent == null)
            {
                t.isBackwards = !t.isBackwards;
            }
        }

        /// <summary>Kills the tween; with complete it first goes to its end (OnComplete runs if it has not).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.isActive)
            {
                return;
            }
            if (t.sequenceParent != null)
            {
                DOTween.LogWarning("A tween nested in a Sequence cannot be killed on its own: kill the Sequence.");
                return;
            }
            DOTween.KillTween(t, complete);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.isActive && t.isPlaying && t.sequenceParent == null)
            {
                t.isPlaying = false;
                DOTween.Invoke(t.onPause, t);
            }
            return t;
        }

        /// <summary>Resumes in the current direction; a completed tween stays where it is.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.isActive && !t.isPlaying && t.sequenceParent == null)
            {
                if ((!t.isBackwards && t.isComplete) || (t.isBackwards && t.fullPosition <= 0f))
                {
                    return t;
                }
                t.isPlaying = true;
                DOTween.Invoke(t.onPlay, t);
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.isActive || t.sequenceParent != null)
            {
                return;
            }
            if (changeDelayTo >= 0f)
            {
                t.delay = changeDelayTo;
            }
            Rewind(t, includeDelay);
            t.isBackwards = false;
            t.isPlaying = true;
            DOTween.Invoke(t.onPlay, t);
        }

        /// <summary>Back to the start values, paused.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.isActive || t.sequenceParent != null)
            {
                return;
            }
            if (t.startupDone && t.fullPosition > 0f)
            {
                t.GotoFull(0f);
            }
            t.isComplete = false;
            t.isPlaying = false;
            if (includeDelay)
            {
                t.elapsedDelay = 0f;
                t.delayComplete = t.delay <= 0f;
            }
            DOTween.Invoke(t.onRewind, t);
        }

        // ---- queries ----

        public static float Delay(this Tween t) => t != null && t.isActive ? t.delay : 0f;

        /// <summary>One loop's duration, or all loops' (Infinity for endless loops).</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.isActive)
            {
                return 0f;
            }
            return includeLoops ? t.FullDuration : t.LoopDuration;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.isActive)
            {
                return 0f;
            }
            return includeLoops ? t.fullPosition : t.loopPosition;
        }

        public static bool IsActive(this Tween t) => t != null && t.isActive;

        /// <summary>True while the tween is alive, not paused and not at its end.</summary>
        public static bool IsPlaying(this Tween t) => t != null && t.isActive && t.isPlaying && !t.isComplete;
    }
}
