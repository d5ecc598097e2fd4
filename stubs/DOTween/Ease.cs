// Stand-in for DOTween's Ease enum and easing functions (DG.Tweening.Core.Easing.EaseManager): the standard Penner easing equations.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        Flash,
        InFlash,
        OutFlash,
        InOutFlash,
        INTERNAL_Zero,
        INTERNAL_Custom,
    }
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>Eased fraction for a time in [0, duration]: 0 at the start, 1 at the end (Back and Elastic overshoot in between).</summary>
    public static class EaseManager
    {
        private const float PiOver2 = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        public static float Evaluate(Tween t, float time, float duration, float overshootOrAmplitude, float period)
        {
            return Evaluate(t.EffectiveEase, t.customEase, time, duration, overshootOrAmplitude, period);
        }

        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f)
            {
                return 1f;
            }
            float s = overshootOrAmplitude;
            switch (easeType)
            {
                case Ease.Unset:
                    return Evaluate(DOTween.defaultEaseType == Ease.Unset ? Ease.OutQuad : DOTween.defaultEaseType, customEase, time, duration, overshootOrAmplitude, period);
                case Ease.Linear:
                    return time / duration;
                case Ease.InSine:
                    return -(float)Math.Cos(time / duration * PiOver2) + 1f;
                case Ease.OutSine:
                    return (float)Math.Sin(time / duration * PiOver2);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * time / duration) - 1f);
                case Ease.InQuad:
                    time /= duration;
                    return time * time;
                case Ease.OutQuad:
                    time /= duration;
                    return -time * (time - 2f);
                case Ease.InOutQuad:
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * time * time;
                    }
                    time -= 1f;
                    return -0.5f * (time * (time - 2f) - 1f);
                case Ease.InCubic:
                    time /= duration;
                    return time * time * time;
                case Ease.OutCubic:
                    time = time / duration - 1f;
                    return time * time * time + 1f;
                case Ease.InOutCubic:
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * time * time * time;
                    }
                    time -= 2f;
                    return 0.5f * (time * time * time + 2f);
                case Ease.InQuart:
                    time /= duration;
                    return time * time * time * time;
                case Ease.OutQuart:
                    time = time / duration - 1f;
                    return -(time * time * time * time - 1f);
                case Ease.InOutQuart:
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * time * time * time * time;
                    }
                    time -= 2f;
                    return -0.5f * (time * time * time * time - 2f);
                case Ease.InQuint:
                    time /= duration;
                    return time * time * time * time * time;
                case Ease.OutQuint:
                    time = time / duration - 1f;
                    return time * time * time * time * time + 1f;
                case Ease.InOutQuint:
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * time * time * time * time * time;
                    }
                    time -= 2f;
                    return 0.5f * (time * time * time * time * time + 2f);
                case Ease.InExpo:
                    return time <= 0f ? 0f : (float)Math.Pow(2, 10 * (time / duration - 1f));
                case Ease.OutExpo:
                    return time >= duration ? 1f : -(float)Math.Pow(2, -10 * time / duration) + 1f;
                case Ease.InOutExpo:
                    if (time <= 0f)
                    {
                        return 0f;
                    }
                    if (time >= duration)
                    {
                        return 1f;
                    }
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * (float)Math.Pow(2, 10 * (time - 1f));
                    }
                    return 0.5f * (-(float)Math.Pow(2, -10 * (time - 1f)) + 2f);
                case Ease.InCirc:
                    time /= duration;
                    return -((float)Math.Sqrt(Math.Max(0f, 1f - time * time)) - 1f);
                case Ease.OutCirc:
                    time = time / duration - 1f;
                    return (float)Math.Sqrt(Math.Max(0f, 1f - time * time));
                case Ease.InOutCirc:
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return -0.5f * ((float)Math.Sqrt(Math.Max(0f, 1f - time * time)) - 1f);
                    }
                    time -= 2f;
                    return 0.5f * ((float)Math.Sqrt(Math.Max(0f, 1f - time * time)) + 1f);
                case Ease.InElastic:
                    return InElastic(time, duration, overshootOrAmplitude, period);
                case Ease.OutElastic:
                    return OutElastic(time, duration, overshootOrAmplitude, period);
                case Ease.InOutElastic:
                    return InOutElastic(time, duration, overshootOrAmplitude, period);
                case Ease.InBack:
                    time /= duration;
                    return time * time * ((s + 1f) * time - s);
                case Ease.OutBack:
                    time = time / duration - 1f;
                    return time * time * ((s + 1f) * time + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    time /= duration * 0.5f;
                    if (time < 1f)
                    {
                        return 0.5f * (time * time * ((s + 1f) * time - s));
                    }
                    time -= 2f;
                    return 0.5f * (time * time * ((s + 1f) * time + s) + 2f);
                case Ease.InBounce:
                    return 1f - OutBounce(duration - time, duration);
                case Ease.OutBounce:
                    return OutBounce(time, duration);
                case Ease.InOutBounce:
                    return time < duration * 0.5f
                        ? (1f - OutBounce(duration - time * 2f, duration)) * 0.5f
                        : OutBounce(time * 2f - duration, duration) * 0.5f + 0.5f;
                // All four Flash eases are plain linear in this stub and ignore
                // overshootOrAmplitude and period, unlike DOTween, where the Flash eases move back
                // and forth between start and end, flashing as many times as overshootOrAmplitude
                // gives, with period setting how the flashes shift toward the start or the end.
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return time / duration;
                case Ease.INTERNAL_Zero:
                    return 1f;
                case Ease.INTERNAL_Custom:
                    // A null customEase falls back to linear time / duration in this stub, whereas
                    // DOTween calls the custom delegate directly, so a null one there throws.
                    return customEase != null ? customEase(time, duration, overshootOrAmplitude, period) : time / duration;
                default:
                    return -(time /= duration) * (time - 2f);
            }
        }

        private static float OutBounce(float time, float duration)
        {
            time /= duration;
            if (time < 1f / 2.75f)
            {
                return 7.5625f * time * time;
            }
            if (time < 2f / 2.75f)
            {
                time -= 1.5f / 2.75f;
                return 7.5625f * time * time + 0.75f;
            }
            if (time < 2.5f / 2.75f)
            {
                time -= 2.25f / 2.75f;
                return 7.5625f * time * time + 0.9375f;
            }
            time -= 2.625f / 2.75f;
            return 7.5625f * time * time + 0.984375f;
        }

        private static void ElasticShape(float duration, float defaultPeriodFactor, ref float amplitude, ref float period, out float s)
        {
            if (period <= 0f)
            {
                period = duration * defaultPeriodFactor;
            }
            if (amplitude < 1f)
            {
                amplitude = 1f;
                s = period / 4f;
            }
            else
            {
                s = period / TwoPi * (float)Math.Asin(1f / amplitude);
            }
        }

        private static float InElastic(float time, float duration, float amplitude, float period)
        {
            if (time <= 0f)
            {
                return 0f;
            }
            if (time >= duration)
            {
                return 1f;
            }
            ElasticShape(duration, 0.3f, ref amplitude, ref period, out float s);
            time = time / duration - 1f;
            return -(amplitude * (float)Math.Pow(2, 10 * time) * (float)Math.Sin((time * duration - s) * TwoPi / period));
        }

        private static float OutElastic(float time, float duration, float amplitude, float period)
        {
            if (time <= 0f)
            {
                return 0f;
            }
            if (time >= duration)
            {
                return 1f;
            }
            ElasticShape(duration, 0.3f, ref amplitude, ref period, out float s);
            time /= duration;
            return amplitude * (float)Math.Pow(2, -10 * time) * (float)Math.Sin((time * duration - s) * TwoPi / period) + 1f;
        }

        private static float InOutElastic(float time, float duration, float amplitude, float period)
        {
            if (time <= 0f)
            {
                return 0f;
            }
            if (time >= duration)
            {
                return 1f;
            }
            ElasticShape(duration, 0.3f * 1.5f, ref amplitude, ref period, out float s);
            time /= duration * 0.5f;
            if (time < 1f)
            {
                time -= 1f;
                return -0.5f * (amplitude * (float)Math.Pow(2, 10 * time) * (float)Math.Sin((time * duration - s) * TwoPi / period));
            }
            time -= 1f;
            return amplitude * (float)Math.Pow(2, -10 * time) * (float)Math.Sin((time * duration - s) * TwoPi / period) * 0.5f + 1f;
        }
    }
}
