/// <summary>
/// Guide step whose skip handler, set before reporting, defaults to auto-advancing with
/// SkipCuurentGuideStep.
/// </summary>
public class GuideAutoSkipStep : UIGuideStep
{
    protected override void DoBeforeReportStep()
    {
        if(_skipGuide == null)
        {
            _skipGuide = new SkipCuurentGuideStep();
        }
    }
}
