/*
 * Loading screen with a progress slider. SetProgress sets the maximum before the value, so the
 * value is measured against the new maximum, which defaults to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingSceneView : UIBaseView
{
    public const string VIEW_NAME = "UILoadingSceneView";

    [SerializeField]
    private Slider _progress;

    public void SetProgress(float value,float max = 1f)
    {
        _progress.maxValue = max;
        _progress.value = value;
    }
}
