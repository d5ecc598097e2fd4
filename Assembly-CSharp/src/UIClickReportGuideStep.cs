/*
 * Binds one guide step to a scene object. OnClickReport registers its click area, speaker position
 * and skip handler with GuideManager, and OnClick advances only while this step is the current
 * one.
 */
using UnityEngine;

public class UIClickReportGuideStep : MonoBehaviour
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

    protected ISkipGuide _skipGuide;

    public void OnClickReport()
    {
        GuideManager.Instance.ReportStep(_guideName, _step, _speakerPos, _clickRect, _skipGuide);
    }

    public void OnClick()
    {
        GuideManager.Instance.GoToNextStep(_step);
    }
}
