/// <summary>
/// Guide step whose skip handler, set before reporting, defaults to skipping the guide fight with
/// SkipGuideFight.
/// </summary>
public class GuideFightFirstStep:UIGuideStep
{
    protected override void DoBeforeReportStep()
    {
        if(_skipGuide == null)
        {            
            _skipGuide = new SkipGuideFight();
        }
    }
}
