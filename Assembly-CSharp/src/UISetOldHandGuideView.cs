/*
 * Asks a new player whether to play the guide or skip it. Opening the view logs a report, and
 * either button saves the choice, logs it, closes the view and hides the effect scene. The guided
 * path starts a guide fight on a fixed map; the other path opens the default-role view.
 */
using AppCore;
using AppCore.Controllers;
using DG.Tweening;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UISetOldHandGuideView : UIBaseView
{
    public static string VIEW_NAME = "UISetOldHandGuideView";

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        
        HintUtility.ShowHintAtErrorCode(PlayerController.Instance.ReportOperation(OperationLogReason.ShowViewNeedGuideView, ""));
    }

    public void OnClickFresh()
    {
        SetChoice(false);
        HintUtility.ShowHintAtErrorCode(PlayerController.Instance.ReportOperation(OperationLogReason.ChooseNeedGuide, ""));
        var errorCode = FightManager.Instance.StartGuideFight("Map_Guide_Props");
        HintUtility.ShowHintAtErrorCode(errorCode);
        // The waiting indicator appears only when the fight starts with code 0. A nonzero code is
        // shown as a hint on the line above, and the view still closes.
        if (errorCode == 0)
        {
            Waiting.Show();
        }
        Close();
        UIEffectSceneView.Hide();
    }

    public void OnClickOldHand()
    {
        SetChoice(true);
        HintUtility.ShowHintAtErrorCode(PlayerController.Instance.ReportOperation(OperationLogReason.ChooseNoNeedGuide, ""));
        Close();
        UIViewManager.ShowView("UITakeDefaultRoleView", null, null, false);
        UIEffectSceneView.Hide();
    }

    void SetChoice(bool isOldHand)
    {
        // Settings are saved at once, so the choice persists even if the later calls fail.
        PlayerSettings.Instance.Settings.HasSetOldHandOrFresh = true;
        PlayerSettings.Instance.Settings.IsOldHand = isOldHand;
        PlayerSettings.Instance.Save();
    }
}
