/*
 * Guide step component whose skip handler, set before reporting, defaults to skipping the PVP
 * guide fight.
 */
using UnityEngine;

/// <summary>
/// 跳过PVP引导战斗步骤
/// </summary>
public class SkipGuideFightStep : UIGuideStep
{
    protected override void DoBeforeReportStep()
    {
        if (_skipGuide == null)
        {
            _skipGuide = new SkipGuideFight();
        }
    }
}
