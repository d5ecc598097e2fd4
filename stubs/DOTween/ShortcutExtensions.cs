// Stand-in for DOTween's ShortcutExtensions: the Transform tweens (DOMove/DOScale/DORotate..., shakes, punches, blendable moves).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Each shortcut is a tween with the transform as its target.</summary>
    public static class ShortcutExtensions
    {
        // ---- move ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.position, x => target.position = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.position, x => target.position = x, endValue, duration, AxisConstraint.X, snapping, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.position, x => target.position = x, endValue, duration, AxisConstraint.Y, snapping, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(() => target.localPosition, x => target.localPosition = x, endValue, duration, AxisConstraint.Y, snapping, target);

        // ---- scale ----

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
            => Axis(() => target.localScale, x => target.localScale = x, endValue, duration, AxisConstraint.Y, false, target);

        // ---- rotate ----

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = DOTween.To(() => target.rotation, x => target.rotation = x, endValue, duration);
            t.plugOptions.rotateMode = mode;
            return t.SetTarget(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = DOTween.To(() => target.localRotation, x => target.localRotation = x, endValue, duration);
            t.plugOptions.rotateMode = mode;
            return t.SetTarget(target);
        }

        // ---- punch and shake (they end where they started) ----

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
            => Punch(() => target.localScale, x => target.localScale = x, punch, duration, vibrato, elasticity, false, target);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);

        /// <summary>
        /// The randomness argument is accepted here but never passed on, so every shake offset
        /// takes a random value on each axis within ±strength. In DOTween, randomness (0 to 180)
        /// limits how far each new shake direction may turn from the last one, and 0 shakes along a
        /// single direction.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => Shake(() => target.localPosition, x => target.localPosition = x, duration, strength, vibrato, fadeOut, snapping, target);

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => DOShakeScale(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);

        /// <summary>
        /// As with the position shake, randomness is ignored here, while DOTween uses it to limit
        /// how far each shake direction may turn from the previous one.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Shake(() => target.localScale, x => target.localScale = x, duration, strength, vibrato, fadeOut, false, target);

        // ---- blendable (adds to the value, so several can run on it at once) ----

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
            => Blendable(() => target.localPosition, x => target.localPosition = x, byValue, duration, snapping, target);

        // ---- helpers ----

        private static readonly System.Random s_Random = new System.Random();

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axis, bool snapping, object target)
        {
            var t = DOTween.ToAxis(getter, setter, endValue, duration, axis);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        private static Tweener Punch(Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping, object target)
        {
            // The number of punch points comes from vibrato alone, so a longer duration only slows
            // the same swings. DOTween multiplies vibrato by duration, with a minimum of two. For
            // example, vibrato 10 over 0.5 s gives 10 points here but 5 in DOTween.
            int n = Math.Max(2, vibrato);
            var points = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                float decay = (float)(n - i) / n;
                float sign = (i & 1) == 1 ? 1f : -Math.Max(0f, Math.Min(1f, elasticity));
                points[i] = punch * (sign * decay);
            }
            return Points(get, set, points, duration, snapping, target);
        }

        private static Tweener Shake(Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, bool fadeOut, bool snapping, object target)
        {
            int n = Math.Max(2, (int)Math.Round(Math.Max(1, vibrato) * Math.Max(duration, 0.1f)));
            var points = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                float decay = fadeOut ? (float)(n - i) / n : 1f;
                var direction = new Vector3(
                    (float)(s_Random.NextDouble() * 2 - 1),
                    (float)(s_Random.NextDouble() * 2 - 1),
                    (float)(s_Random.NextDouble() * 2 - 1));
                points[i] = new Vector3(direction.x * strength.x, direction.y * strength.y, direction.z * strength.z) * decay;
            }
            return Points(get, set, points, duration, snapping, target);
        }

        /// <summary>Moves through offsets from the start value, evenly over the duration (linear ease).</summary>
        private static Tweener Points(Func<Vector3> get, Action<Vector3> set, Vector3[] points, float duration, bool snapping, object target)
        {
            var origin = Vector3.zero;
            var t = new FuncTweener(duration, () =>
            {
                origin = get();
                return true;
            }, f =>
            {
                f = Math.Max(0f, Math.Min(1f, f));
                float at = f * (points.Length - 1);
                int i = Math.Min(points.Length - 2, (int)Math.Floor(at));
                var offset = Vector3.LerpUnclamped(points[i], points[i + 1], at - i);
                var v = origin + offset;
                if (snapping)
                {
                    v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                }
                set(v);
            });
            t.easeType = Ease.Linear;
            return DOTween.Register(t).SetTarget(target);
        }

        private static Tweener Blendable(Func<Vector3> get, Action<Vector3> set, Vector3 byValue, float duration, bool snapping, object target)
        {
            var applied = Vector3.zero;
            var t = new FuncTweener(duration, () =>
            {
                applied = Vector3.zero;
                return true;
            }, f =>
            {
                var offset = byValue * f;
                if (snapping)
                {
                    offset = new Vector3((float)Math.Round(offset.x), (float)Math.Round(offset.y), (float)Math.Round(offset.z));
                }
                set(get() + (offset - applied));
                applied = offset;
            });
            t.isBlendable = true;
            return DOTween.Register(t).SetTarget(target);
        }
    }
}
