// Stand-in for DOTween's UI module (DOTweenModuleUI): tweens of UnityEngine.UI values (Graphic color/alpha, CanvasGroup alpha, RectTransform anchored position).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Each tween has the UI object as its target.</summary>
    public static class DOTweenModuleUI
    {
        // ---- CanvasGroup ----

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        // ---- Graphic (Image, Text, RawImage...) ----

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        // ---- RectTransform ----

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(0f, endValue), duration);
            t.plugOptions.axisConstraint = AxisConstraint.Y;
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }
    }
}
