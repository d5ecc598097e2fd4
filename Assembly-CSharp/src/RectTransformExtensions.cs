/*
 * Sets a RectTransform's actual size by adding the gap between wanted and current rect size to
 * sizeDelta, so anchors need not be stretched or not. Also turns a transform to face a target and
 * then applies a fixed extra rotation.
 */
using UnityEngine;

public static class RectTransformExtensions
{
    public static void SetRectSize(this RectTransform rectTransform, float width, float height)
    {
        SetRectSize(rectTransform, new Vector2(width, height));
    }

    public static void SetRectSize(this RectTransform rectTransform, Vector2 size)
    {
        Rect rect = rectTransform.rect;
        rectTransform.sizeDelta = rectTransform.sizeDelta + (size - rect.size);
    }

    public static void LookAt2D(this Transform someTransform, Vector3 target)
    {
        someTransform.LookAt(target);
        someTransform.transform.Rotate(new Vector3(0, -90f, -90f));
    }
}
