/// <summary>
/// Auto skip handler: ShowView calls it instead of showing the step, advancing straight to the next
/// one.
/// </summary>
public class SkipCuurentGuideStep : ISkipGuide {

    public SkipGuideType SkipType => SkipGuideType.Auto;

    public void Skip(GuideManager guideManager, GuideModel.GuideStepItem guideStepItem)
    {
        guideManager.GoToNextStep();
    }
}
