/*
 * Shows one of two images, scaled to a fraction between 0 and 1: the normal image above
 * warnThreshold, the warn image at or below it. Example: 0.7 with the default threshold shows warn
 * at 70% scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleSlider : MonoBehaviour
{
    [Range(0, 1)] public float warnThreshold = 0.7f;

    [SerializeField] private Image normal;
    [SerializeField] private Image warn;

    public void SetValue(float percent)
    {
        percent = Mathf.Clamp(percent, 0, 1);

        var isNormal = percent > warnThreshold;
        normal.enabled = isNormal;
        warn.enabled = !isNormal;

        var img = isNormal ? normal : warn;
        var scale = new Vector3(percent, percent, 1);
        img.transform.localScale = scale;
    }
}
