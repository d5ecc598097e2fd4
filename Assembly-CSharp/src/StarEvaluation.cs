/*
 * Shows one star marker that can be lit or dimmed and placed along its parent at a fractional
 * position.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarEvaluation : MonoBehaviour
{
    [SerializeField]
    RectTransform rectTransform;
    [SerializeField]
    Image lightImg;
    [SerializeField]
    Image darkImg;

    public void SetLight()
    {
        lightImg.enabled = true;
    }

    public void SetDark()
    {
        // Only the light image is toggled; darkImg is never changed here.
        lightImg.enabled = false;
    }

    public void SetVerticalPosition(float percent)
    {
        // Setting both anchors to the same fraction pins the star at that fraction of the parent's
        // height, so 0.5 puts it at the vertical middle.
        rectTransform.anchorMin = new Vector2(rectTransform.anchorMin.x, percent);
        rectTransform.anchorMax = new Vector2(rectTransform.anchorMax.x, percent);
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, percent);
    }

    public void SetHorizontalPosition(float percent)
    {
        // Same as the vertical case but on the x axis, with 0 at the parent's left edge and 1 at
        // its right edge.
        rectTransform.anchorMin = new Vector2(percent, rectTransform.anchorMin.y);
        rectTransform.anchorMax = new Vector2(percent, rectTransform.anchorMax.y);
        rectTransform.anchoredPosition = new Vector2(percent, rectTransform.anchoredPosition.y);
    }
}
