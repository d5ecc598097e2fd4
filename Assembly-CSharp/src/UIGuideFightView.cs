/*
 * Runs the tutorial fight on top of the base PVP fight view and drives guide steps from fight
 * events. Opening subscribes to the guide-settle and guide-complete events and reports that the
 * guide has started. The state and line-connect handlers are attached later, after opening and on
 * entering the fight. Settling either leaves at once or chains guides: a loss shows
 * Guide_Fight_Overtime, its completion shows Default_Disguise0, and that guide's completion leaves
 * for role creation. The quit button only shows a hint, and long presses on head and skill icons
 * are turned off.
 */
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using Network;
using UnityEngine.EventSystems;
using AppCore.PropsSkills;
using Models.Msgs;
using Models.Interface;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 引导对局界面
/// </summary>
public class UIGuideFightView : BasePvpFightView
{
    public const string VIEW_NAME = "UIGuideFightView";
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        var fightManager = Singleton<FightManager>.Instance;
        fightManager.OnNotifyGuideFightSettle += OnNotifyGuideFightSettle;
        var guideManager = Singleton<GuideManager>.Instance;
        guideManager.OnGuideComplete += OnGuideComplete;
        // Reports the guide start through PlayerController and shows a hint for the returned error
        // code, then reports the start to the current platform.
        var code = Singleton<PlayerController>.Instance.ReportOperation(OperationLogReason.StartGuide);
        HintUtility.ShowHintAtErrorCode(code);
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.StartGuide);
    }

    protected override void DoCloseStart()
    {
        var guideManager = Singleton<GuideManager>.Instance;
        guideManager.OnGuideComplete -= OnGuideComplete;
        var fightManager = Singleton<FightManager>.Instance;
        fightManager.OnNotifyGuideFightSettle -= OnNotifyGuideFightSettle;
        // Switches back to the main background music as the view closes.
        GameMusic.GetInstance().Play("Art/Music/MainBgm_loop");
        base.DoCloseStart();
    }
    

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        var fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            // Attached only if a controller already exists. It is removed in
            // DoBeforeNotifyQuitFight, not on close.
            fightController.OnNotifyStateChanged += FightController_OnNotifyStateChanged;
        }
    }

    protected override void DoOnEnterFight(IFightController fightController)
    {
        fightController.OnNotifyConnectLineCell += FightController_OnNotifyConnectLineCell;
    }

    private void FightController_OnNotifyStateChanged(IFightController arg1, int oldStateId, int newState)
    {
        // Only state 3 shows the first fight guide, and other states are ignored.
        if (newState == 3)
        {
            Singleton<GuideManager>.Instance.ShowGuide("Guide_Fight0");
        }
    }

    private void FightController_OnNotifyConnectLineCell(IFightController fightController, int union, int operatorId, List<LinePoint> arg4, ILineCell arg5, ILineCell arg6)
    {
        if (operatorId == fightController.MyContext.UserId)
        {
            // 玩家自已才触发引导
            Singleton<GuideManager>.Instance.ShowGuide("Guide_Fight1");
        }
    }

    protected override void DoOnClickQuiteFight()
    {
        // The guide fight cannot be left through the quit button; only a hint is shown.
        HintUtility.ShowHint(Language.QuitGuideFightHint);
    }
    
    protected override void DoBeforeNotifyQuitFight(IFightController fightController, bool escape)
    {
        fightController.OnNotifyStateChanged -= FightController_OnNotifyStateChanged;
        fightController.OnNotifyConnectLineCell -= FightController_OnNotifyConnectLineCell;
    }

    protected override bool ResponseHeadIconLongPress()
    {
        return false;
    }

    protected override bool ResponseSkillIconLongPress()
    {
        return false;
    }

    /// <summary>
    /// 通知对局结算
    /// </summary>
    private void OnNotifyGuideFightSettle(FightManager fightManager, NotifyGuideFightSettleMsg msg)
    {
        // On a win the view leaves at once if Default_Disguise0 is already complete. Otherwise it
        // shows that guide and leaves later from OnGuideComplete.
        if (msg.WinnerUnion == fightManager.Controller.MyContext.Union)
        {
            var guideManager = Singleton<GuideManager>.Instance;
            if (guideManager.GuideIsComplete("Default_Disguise0"))
            {
                this.LeaveGuideFight();
            }
            else
            {
                guideManager.ShowGuide("Default_Disguise0");
            }
        }
        else
        {
            Singleton<GuideManager>.Instance.ShowGuide("Guide_Fight_Overtime");
        }
    }
    
    private void OnGuideComplete(string guideName)
    {
        // Guide names not listed here are ignored.
        switch (guideName)
        {
            case "Guide_Fight_Overtime":
                Singleton<GuideManager>.Instance.ShowGuide("Default_Disguise0");
                break;
            case "Default_Disguise0":
                this.LeaveGuideFight();
                break;
        } 
    }

    private void LeaveGuideFight()
    {
        // 引导对局中退出可创角
        this.Close();
        UIViewManager.ShowView("UITakeDefaultRoleView");
    }

}
