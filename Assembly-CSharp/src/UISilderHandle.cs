using UnityEngine;

/// <summary>
/// A mark on a slider's track (an intimacy level, a sign-in box): SetValue puts it at that fraction of the track,
/// 0 at the left end and 1 at the right.
/// </summary>
public class UISilderHandle : MonoBehaviour
{
    public float Value { get; private set; }

    public void SetValue(float value)
    {
        Value = Mathf.Clamp01(value);
        var rect = transform as RectTransform;
        if (rect != null)
        {
            rect.anchorMin = new Vector2(Value, rect.anchorMin.y);
            rect.anchorMax = new Vector2(Value, rect.anchorMax.y);
        }
    }
}
