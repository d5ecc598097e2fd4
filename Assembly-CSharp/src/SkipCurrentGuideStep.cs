/*
 * Guide step component whose skip handler, set before reporting, defaults to skipping the whole
 * current guide.
 */
using UnityEngine;

/// <summary>
/// 跳过当前步骤
/// </summary>
class SkipCurrentGuideStep : UIGuideStep
{
    protected override void DoBeforeReportStep()
    {
        if(_skipGuide == null)
        {
            _skipGuide = new SkipCurrentGuide();
        }
    }
}
