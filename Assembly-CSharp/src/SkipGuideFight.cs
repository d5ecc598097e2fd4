/*
 * Manual skip handler for the guide PVP fight. It asks the active GuidePVPFightController to skip,
 * showing Waiting while the result is pending, or a hint if the request fails at once. The result
 * callback hides Waiting, completes guide Default_Disguise0 on code 0, and reports the skip click.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;

public class SkipGuideFight : ISkipGuide
{
    public SkipGuideType SkipType => SkipGuideType.Manual;

    public void Skip(GuideManager guideManager, GuideModel.GuideStepItem guideStepItem)
    {
        if (FightManager.Instance.Controller is GuidePVPFightController controller)
        {
            // Removing before adding keeps repeated skips from subscribing the callback twice.
            controller.OnSkipGuideFight -= OnSkipGuideFight;
            controller.OnSkipGuideFight += OnSkipGuideFight;

            var code = controller.SkipGuideFight();
            if (code == 0)
            {

                Waiting.Show();
            }
            else
            {
                HintUtility.ShowHintAtErrorCode(code);
            }
        }
    }

    private void OnSkipGuideFight(GuidePVPFightController controller, int code)
    {
        Waiting.Hide();
        controller.OnSkipGuideFight -= OnSkipGuideFight;

        if (code == 0)
        {
            Singleton<GuideManager>.Instance.Skip("Default_Disguise0");
        }

        var r = PlayerController.Instance.ReportOperation(OperationLogReason.ClickSkipGuideFight, "");
        HintUtility.ShowHintAtErrorCode(r);
    }
}
