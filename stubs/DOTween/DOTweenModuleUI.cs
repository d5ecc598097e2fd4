// Stand-in for DOTween's UI module (DOTweenModuleUI): tweens of UnityEngine.UI values (Graphic color/alpha, Image fill, Text, CanvasGroup alpha, RectTransform anchors/size, Slider value).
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

        // ---- Image ----

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = endValue > 1f ? 1f : endValue < 0f ? 0f : endValue;
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration).SetTarget(target);
        }

        // ---- Text ----

        /// <summary>Types the end text in over the duration.</summary>
        public static TweenerCore<string, string, StringOptions> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            var t = DOTween.To(() => target.text, x => target.text = x, endValue, duration);
            t.plugOptions.richTextEnabled = richTextEnabled;
            t.plugOptions.scrambleMode = scrambleMode;
            t.plugOptions.scrambledChars = scrambleChars?.ToCharArray();
            return t.SetTarget(target);
        }

        // ---- RectTransform ----

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(endValue, 0f), duration);
            t.plugOptions.axisConstraint = AxisConstraint.X;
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

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        // ---- Slider ----

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.value, x => target.value = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }
    }
}
