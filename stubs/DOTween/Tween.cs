// Stand-in for DOTween's tween types (Tween, Tweener, TweenerCore, Sequence) and enums/delegates: the time model that moves a tween's target over its duration.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd,
    }

    [Flags]
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16,
    }

    public enum UpdateType
    {
        Normal,
        Late,
        Fixed,
        Manual,
    }

    public enum TweenType
    {
        Tweener,
        Sequence,
        Callback,
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly,
    }

    /// <summary>
    /// A tween's clock. fullPosition runs from 0 to the full duration (one loop's duration times loops; endless with
    /// loops -1), after the delay. The frame pump (DOTween's driver object) advances playing tweens from the frame
    /// after they were made; a tween nested in a Sequence is moved by its sequence instead. OnStart runs the first
    /// time a tween moves, OnComplete once when it reaches its end; with autoKill (the default) it is then killed
    /// (onKill). A killed tween does nothing more.
    /// </summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public string stringId;
        public int intId = -999;
        public object target;
        public TweenCallback onPlay;
        public TweenCallback onPause;
        public TweenCallback onRewind;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;
        public bool isFrom;
        public bool isBlendable;
        public bool isRecyclable;
        public bool isSpeedBased;
        public bool autoKill = DOTween.defaultAutoKill;
        public float delay;
        public bool isRelative;
        public Ease easeType = Ease.Unset;
        public EaseFunction customEase;
        public float easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
        public float easePeriod = DOTween.defaultEasePeriod;
        public UpdateType updateType = DOTween.defaultUpdateType;
        public bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        public TweenType tweenType;

        internal int loopCount = 1;
        internal LoopType loopKind = DOTween.defaultLoopType;
        internal TweenCallback onStart;
        internal Sequence sequenceParent;
        internal bool isActive = true;
        internal bool isPlaying;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool delayComplete;
        internal float elapsedDelay;
        internal float fullPosition;
        internal int completedLoops;
        internal float loopPosition;
        internal int createdFrame;

        internal Tween()
        {
            createdFrame = UnityEngine.Time.frameCount;
        }

        public int loops => loopCount;
        public LoopType loopType => loopKind;

        /// <summary>One loop's duration.</summary>
        internal abstract float LoopDuration { get; }

        internal int LoopsOrEndless => loopCount < 0 ? -1 : Math.Max(1, loopCount);

        internal float FullDuration
        {
            get
            {
                int n = LoopsOrEndless;
                return n < 0 ? float.PositiveInfinity : LoopDuration * n;
            }
        }

        /// <summary>How long the tween lasts inside a sequence (endless loops count once there).</summary>
        internal float LengthInSequence => LoopDuration * (loopCount < 0 ? 1 : Math.Max(1, loopCount));

        internal Ease EffectiveEase => easeType == Ease.Unset ? (this is Sequence ? Ease.Linear : DOTween.defaultEaseType) : easeType;

        /// <summary>Captures start values; false when the target cannot be tweened (the tween is then killed).</summary>
        internal virtual bool Startup() => true;

        /// <summary>Moves the tween's content inside one loop, from time a to time b (a below 0: from before the start).</summary>
        internal abstract void ApplyLocal(int loopIndex, float a, float b);

        internal virtual void KillContent()
        {
        }

        // ---- the clock ----

        /// <summary>Moves the clock to a full position (clamped), applying values and raising the callbacks on the way.</summary>
        internal void GotoFull(float to)
        {
            if (!isActive)
            {
                return;
            }
            if (!startupDone)
            {
                startupDone = true;
                bool ok;
                try
                {
                    ok = Startup();
                }
                catch (Exception e)
                {
                    DOTween.LogWarning("Target or field is missing/null, so the tween was killed: " + e.Message);
                    ok = false;
                }
                if (!ok)
                {
                    DOTween.KillTween(this, false);
                    return;
                }
            }
            if (!playedOnce)
            {
                playedOnce = true;
                DOTween.Invoke(onStart, this);
                if (!isActive)
                {
                    return;
                }
            }
            float d = LoopDuration;
            int n = LoopsOrEndless;
            float full = FullDuration;
            if (to < 0f)
            {
                to = 0f;
            }
            if (to > full)
            {
                to = full;
            }
            Locate(to, d, n, full, out int toLoop, out float toTime);
            int fromLoop = completedLoops;
            float fromTime = loopPosition;
            bool fresh = fullPosition <= 0f;
            bool forward = to >= fullPosition;
            completedLoops = toLoop;
            loopPosition = toTime;
            fullPosition = to;
            if (forward)
            {
                if (toLoop == fromLoop)
                {
                    Segment(fromLoop, fresh ? -1f : fromTime, toTime, d);
                }
                else
                {
                    Segment(fromLoop, fresh ? -1f : fromTime, d, d);
                    DOTween.Invoke(onStepComplete, this);
                    if (toLoop - fromLoop > 1 && isActive)
                    {
                        // Loops passed over in one step: only the last of them is played through.
                        Segment(toLoop - 1, -1f, d, d);
                        DOTween.Invoke(onStepComplete, this);
                    }
                    if (isActive)
                    {
                        Segment(toLoop, -1f, toTime, d);
                    }
                }
            }
            else
            {
                if (toLoop == fromLoop)
                {
                    Segment(fromLoop, fromTime, toTime, d);
                }
                else
                {
                    Segment(fromLoop, fromTime, 0f, d);
                    if (fromLoop - toLoop > 1 && isActive)
                    {
                        Segment(toLoop + 1, d, 0f, d);
                    }
                    if (isActive)
                    {
                        Segment(toLoop, d, toTime, d);
                    }
                }
            }
            if (!isActive)
            {
                return;
            }
            DOTween.Invoke(onUpdate, this);
            if (n > 0 && to >= full)
            {
                if (!isComplete && isActive)
                {
                    isComplete = true;
                    DOTween.Invoke(onStepComplete, this);
                    DOTween.Invoke(onComplete, this);
                }
            }
            else
            {
                isComplete = false;
            }
        }

        private static void Locate(float to, float d, int n, float full, out int loop, out float time)
        {
            if (n > 0 && to >= full)
            {
                loop = n - 1;
                time = d;
            }
            else if (d <= 0f)
            {
                loop = 0;
                time = d;
            }
            else
            {
                loop = (int)Math.Floor(to / d);
                time = to - loop * d;
                if (n > 0 && loop >= n)
                {
                    loop = n - 1;
                    time = d;
                }
            }
        }

        /// <summary>A Yoyo loop of odd index runs mirrored.</summary>
        private void Segment(int loop, float a, float b, float d)
        {
            if (loopKind == LoopType.Yoyo && (loop & 1) == 1)
            {
                a = a < 0f ? d + 1f : d - a;
                b = d - b;
            }
            ApplyLocal(loop, a, b);
        }

        /// <summary>The eased fraction (0..1, more for overshooting eases) of a time inside one loop.</summary>
        internal float EasedFraction(float time)
        {
            float d = LoopDuration;
            if (d <= 0f)
            {
                return 1f;
            }
            return EaseManager.Evaluate(EffectiveEase, customEase, Math.Min(Math.Max(time, 0f), d), d, easeOvershootOrAmplitude, easePeriod);
        }
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
        internal float duration;

        internal Tweener()
        {
            tweenType = TweenType.Tweener;
            isPlaying = DOTween.defaultAutoPlay == AutoPlay.All || DOTween.defaultAutoPlay == AutoPlay.AutoPlayTweeners;
        }

        internal override float LoopDuration => duration;

        /// <summary>Sets the value for factor: 0 is the start, 1 the end (Incremental loops add whole loops).</summary>
        internal abstract void ApplyFactor(float factor);

        internal override void ApplyLocal(int loopIndex, float a, float b)
        {
            float factor = EasedFraction(b);
            if (duration <= 0f && loopKind == LoopType.Yoyo && (loopIndex & 1) == 1)
            {
                factor = 0f;
            }
            if (loopKind == LoopType.Incremental)
            {
                factor += loopIndex;
            }
            ApplyFactor(factor);
        }

        /// <summary>Changes the end value (and the duration when newDuration is positive); the start is taken again if snapStartValue.</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false);

        public Tweener ChangeEndValue(object newEndValue, bool snapStartValue) => ChangeEndValue(newEndValue, -1f, snapStartValue);
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tween of a getter/setter value of type T1 with end values of type T2 (e.g. a rotation by Euler angles).</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, TweenPlugin<T1, T2, TPlugOptions> plugin)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
            this.plugin = plugin;
        }

        internal override bool Startup()
        {
            if (getter == null || setter == null)
            {
                return false;
            }
            startValue = plugin.ConvertToStartValue(this, getter());
            if (isRelative)
            {
                endValue = plugin.Add(startValue, endValue);
            }
            changeValue = plugin.Subtract(endValue, startValue);
            return true;
        }

        internal override void ApplyFactor(float factor) => plugin.Apply(this, factor);

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
        {
            if (!(newEndValue is T2 value))
            {
                DOTween.LogWarning("ChangeEndValue: the new end value is not a " + typeof(T2).Name);
                return this;
            }
            endValue = value;
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            if (snapStartValue && getter != null)
            {
                startValue = plugin.ConvertToStartValue(this, getter());
            }
            if (startupDone)
            {
                changeValue = plugin.Subtract(endValue, startValue);
            }
            return this;
        }
    }

    /// <summary>How one value type is tweened: its start, end arithmetic and how a factor turns into a value set on the target.</summary>
    internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract T2 Add(T2 a, T2 b);
        public abstract T2 Subtract(T2 a, T2 b);
        public abstract void Apply(TweenerCore<T1, T2, TPlugOptions> t, float factor);
    }

    /// <summary>A tweener whose values come from a function of the fraction (shakes, punches, blendable moves).</summary>
    internal sealed class FuncTweener : Tweener
    {
        private readonly Func<bool> m_Startup;
        private readonly Action<float> m_Apply;

        internal FuncTweener(float duration, Func<bool> startup, Action<float> apply)
        {
            this.duration = Math.Max(0f, duration);
            m_Startup = startup;
            m_Apply = apply;
        }

        internal override bool Startup() => m_Startup == null || m_Startup();

        internal override void ApplyFactor(float factor) => m_Apply(factor);

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
        {
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            return this;
        }
    }
}

namespace DG.Tweening
{
    /// <summary>
    /// Tweens placed on a timeline: Append puts a tween at the current end, Join at the start of the last placed
    /// tween, Insert at a time. A nested tween's delay shifts it on the timeline. The sequence moves its tweens in
    /// timeline order (in reverse going back), so tweens of the same value hand over cleanly; a tween takes its start
    /// value when first reached.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float Start;
            public Tween Tween;
            public int Order;

            public float At => Start + Tween.delay;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private Item[] m_Sorted;
        private float m_LastInsertTime;
        private float m_LastLocal;
        private int m_Order;

        internal Sequence()
        {
            tweenType = TweenType.Sequence;
            isPlaying = DOTween.defaultAutoPlay == AutoPlay.All || DOTween.defaultAutoPlay == AutoPlay.AutoPlaySequences;
        }

        internal override float LoopDuration
        {
            get
            {
                float end = 0f;
                foreach (var item in m_Items)
                {
                    float itemEnd = item.At + item.Tween.LengthInSequence;
                    if (itemEnd > end)
                    {
                        end = itemEnd;
                    }
                }
                return end;
            }
        }

        internal IEnumerable<Tween> Children
        {
            get
            {
                foreach (var item in m_Items)
                {
                    yield return item.Tween;
                }
            }
        }

        // ---- building ----

        internal bool CanAdd(Tween t)
        {
            if (!isActive)
            {
                DOTween.LogWarning("This Sequence has been killed: nothing can be added to it.");
                return false;
            }
            if (startupDone)
            {
                DOTween.LogWarning("This Sequence has already started: nothing can be added to it.");
                return false;
            }
            if (!t.isActive)
            {
                DOTween.LogWarning("A killed tween cannot be added to a Sequence.");
                return false;
            }
            if (t.sequenceParent != null || ReferenceEquals(t, this))
            {
                DOTween.LogWarning("This tween is already nested in a Sequence.");
                return false;
            }
            return true;
        }

        internal void InsertTween(float at, Tween t)
        {
            t.sequenceParent = this;
            t.isPlaying = true;
            DOTween.Remove(t);
            m_Items.Add(new Item { Start = at, Tween = t, Order = m_Order++ });
            m_LastInsertTime = at;
            m_Sorted = null;
        }

        internal void Shift(float by)
        {
            foreach (var item in m_Items)
            {
                item.Start += by;
            }
            m_LastInsertTime += by;
            m_Sorted = null;
        }

        internal float LastInsertTime => m_LastInsertTime;

        private Item[] Sorted
        {
            get
            {
                if (m_Sorted == null)
                {
                    var items = m_Items.ToArray();
                    Array.Sort(items, (x, y) =>
                    {
                        int c = x.At.CompareTo(y.At);
                        return c != 0 ? c : x.Order.CompareTo(y.Order);
                    });
                    m_Sorted = items;
                }
                return m_Sorted;
            }
        }

        // ---- playing ----

        internal override void ApplyLocal(int loopIndex, float a, float b)
        {
            float d = LoopDuration;
            if (EffectiveEase != Ease.Linear && d > 0f)
            {
                if (a >= 0f && a <= d)
                {
                    a = EasedFraction(a) * d;
                }
                b = EasedFraction(b) * d;
            }
            if (a < 0f && m_LastLocal > 0f)
            {
                // A Restart loop: everything goes back to its start first.
                RunBackward(m_LastLocal, 0f);
            }
            if (b >= a)
            {
                RunForward(a, b);
            }
            else
            {
                RunBackward(a, b);
            }
            m_LastLocal = b;
        }

        private void RunForward(float a, float b)
        {
            foreach (var item in Sorted)
            {
                if (!isActive)
                {
                    return;
                }
                var child = item.Tween;
                float start = item.At;
                float length = child.LengthInSequence;
                if (b < start || (a >= start + length && child.isComplete))
                {
                    continue;
                }
                child.GotoFull(Math.Min(b - start, length));
            }
        }

        private void RunBackward(float a, float b)
        {
            var items = Sorted;
            for (int i = items.Length - 1; i >= 0 && isActive; i--)
            {
                var item = items[i];
                var child = item.Tween;
                float start = item.At;
                float length = child.LengthInSequence;
                if (a < start || b >= start + length || !child.startupDone)
                {
                    continue;
                }
                child.GotoFull(Math.Max(b - start, 0f));
            }
        }

        internal override void KillContent()
        {
            foreach (var child in Children)
            {
                if (child.isActive)
                {
                    DOTween.KillTween(child, false);
                }
            }
        }
    }
}
