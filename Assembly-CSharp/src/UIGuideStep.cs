/*
 * Registers a UI element as one numbered step of a named guide. On each enable it runs the
 * pre-report hook, then reports its click rect, speaker position and skip handler to the guide
 * manager.
 */
using Common;
using UnityEngine;

public class UIGuideStep : MonoBehaviour
{
    [Header("引导 点击区域")]
    [SerializeField]
    private RectTransform _clickRect;

    [Header("叙述者 形象位置")]
    [SerializeField]
    private Transform _speakerPos;

    [SerializeField]
    private string _guideName;

    [SerializeField]
    private int _step;

    /// <summary>
    /// _skipGuide is null unless a subclass assigns it, for example in DoBeforeReportStep.
    /// </summary>
    protected ISkipGuide _skipGuide;

    private void OnEnable()
    {
        DoBeforeReportStep();
        GuideManager.Instance.ReportStep(_guideName, _step, _speakerPos, _clickRect, _skipGuide);
    }

    public void OnClick()
    {
        GuideManager.Instance.GoToNextStep(_step);
    }

    protected virtual void DoBeforeReportStep()
    {
    }
}
