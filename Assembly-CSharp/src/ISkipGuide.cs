/// <summary>
/// Declares a guide skip handler with its SkipGuideType and a Skip call taking the guide manager
/// and current step.
/// </summary>
public interface ISkipGuide
{
    SkipGuideType SkipType { get;}
    void Skip(GuideManager guideManager, GuideModel.GuideStepItem guideStepItem);
}
