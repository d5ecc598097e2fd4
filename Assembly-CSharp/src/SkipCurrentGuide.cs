/// <summary>
/// Manual skip handler that marks the step's whole guide completed through GuideManager.Skip, then
/// hides UIGuideView.
/// </summary>
public class SkipCurrentGuide:ISkipGuide
{
    public SkipGuideType SkipType => SkipGuideType.Manual;

    public void Skip(GuideManager guideManager, GuideModel.GuideStepItem guideStepItem)
    {
        guideManager.Skip(guideStepItem.Name);

        // 隐藏 Guide
        UIViewManager.HidView("UIGuideView");
    }
}
