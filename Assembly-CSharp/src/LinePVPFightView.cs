/*
 * Handles the standard line PVP fight screen and its ending. Between open and close it listens for
 * the PVP settle notification. A settle for everyone or for me plays the win or lose effect,
 * closes this view and opens the team or solo result view chosen by the map. A settle for someone
 * else during the serious battle phase on a non-props map only shows a hint. A player who quits
 * before their own battle ended still gets the latest settle if the spectator-capable controller
 * reports the battle completed.
 */
using AppCore;
using Common;
using AppCore.Controllers;
using Models;
using Models.Interface;
using Models.Msgs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// <see cref="PVPFightController"/> 绑定的 View 类，以<see cref="BasePvpFightView"/>为基类继续开发
/// </summary>
public class LinePVPFightView : BasePvpFightView
{
    #region Const & Readonly

    /// <summary>
    /// 视图名称，不应改变
    /// </summary>
    public const string VIEW_NAME = "UILinePVPFightView";

    #endregion

    #region Serialized Fields

    /// <summary>
    /// 胜利特效
    /// </summary>
    [Header("输赢特效")]
    [SerializeField]
    private GameObject _winEffect = null;
    /// <summary>
    /// 胜利特效时长
    /// </summary>
    [SerializeField]
    private float _winEffectDuration;
    /// <summary>
    /// 失败特效
    /// </summary>
    [SerializeField]
    private GameObject _loseEffect = null;
    /// <summary>
    /// 失败特效时长
    /// </summary>
    [SerializeField]
    private float _loseEffectDuration;

    #endregion

    #region Protected & Public Methods Override

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        this._winEffect.SetActive(false);
        this._loseEffect.SetActive(false);
        FightManager fightManager = Singleton<FightManager>.Instance;
        // The subscription lasts from DoOpenStart to DoCloseStart. After close, settle messages no
        // longer reach this view.
        fightManager.OnNotifyPVPFightSettleMsg += this.OnNotifyFightSettleMsg;
    }

    protected override void DoCloseStart()
    {
        FightManager fightManager = Singleton<FightManager>.Instance;
        fightManager.OnNotifyPVPFightSettleMsg -= this.OnNotifyFightSettleMsg;
        base.DoCloseStart();
    }

    protected override void DoOnClickQuiteFight()
    {
        ConfirmDialogView.Confirm(Language.QuitPVPFightHint, ok =>
        {
            if (ok)
            {
                this.OnClickQuitFightWithoutHint();
            }
        });
    }

    protected override void DoBeforeNotifyQuitFight(IFightController fightController, bool escape)
    {
        // Only an escape closes the view here. A normal quit leaves it open so the settle effect
        // and result view can still follow.
        if (escape)
        {
            this.Close();
        }
    }

    protected override bool ResponseHeadIconLongPress() => true;

    protected override bool ResponseSkillIconLongPress() => true;

    #endregion

    #region Private & Internal Event listen method

    /// <summary>
    /// 显示战斗结果界面
    /// </summary>
    public static void ShowFightResult(INotifyFightSettleMsg msg)
    {
        // The map is looked up by the message's map name, and its team mode flag picks the result
        // view. The as cast yields null for a missing or mismatched view, which leads to the
        // exception below.
        BasePvpFightResultView fightResultView = UIViewManager.ShowView(Singleton<MapManager>.Instance.GetMapByName(msg.MapName).IsTeamMode
            ? "TeamModeFightResultView" : "SoloModeFightResultView") as BasePvpFightResultView;
        if (fightResultView != null)
        {
            fightResultView.SetSettleData(msg);
        }
        else
        {
            throw new Exception("FightResultView Not Found!");
        }
    }

    private void OnClickQuitFightWithoutHint()
    {
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            // The quit code is shown first. If my battle had not ended and the controller allows
            // spectators and reports completion, the latest stored settle is played locally,
            // because no further settle notification would reach me.
            HintUtility.ShowHintAtErrorCode(fightController.Quit());
            if (!fightController.MyContext.BattleEnded)
            {
                if (fightController is IAllowSpectatorsPvpFightController spectatorsController && spectatorsController.CompletedBattle)
                {
                    this.DoSettle(fightController, spectatorsController.LatestFightSettleMsg);
                }
            }
        }
    }

    private void OnNotifyFightSettleMsg(FightManager fightManager, INotifyFightSettleMsg msg)
    {
        var fightController = fightManager.Controller;
        // Without a controller, neither the settle nor the hints can be resolved.
        if (fightController == null)
        {
            return;
        }
        // TargetUserId 0 means the settle applies to everyone; otherwise it must name me.
        // A cleared controller leaves nothing to settle or hint about.
        if (msg.TargetUserId == 0 || msg.TargetUserId == fightManager.Controller.MyContext.UserId)
        {
            if (fightController != null)
            {
                this.DoSettle(fightController, msg);
            }
        }
        else if (fightController.Map.IsPropsMode)
        {
            // 道具模式，还在战斗，不显示提示信息
        }
        else if (fightController.StateId == PVPFightStateId.SeriousBattlingState)
        {
            // An unknown user id, or a context that is not a PVPFightContext, produces no hint.
            if (fightController.Contexts.TryGetValue(msg.TargetUserId, out var iFightContext))
            {
                if (iFightContext is PVPFightContext pvpFightContext)
                {
                    // A winner union matching that player's union means they finished first. Any
                    // other completion gets the generic hint.
                    if (msg.WinnerUnion == iFightContext.Union)
                    {
                        HintUtility.ShowHint(string.Format(Language.FirstCompleteBattleHint2, pvpFightContext.Nickname));
                    }
                    else
                    {
                        HintUtility.ShowHint(string.Format(Language.SomeoneCompleteBattle, pvpFightContext.Nickname));
                    }
                }
            }
        }
    }

    private void DoSettle(IFightController fightController, INotifyFightSettleMsg msg)
    {
        // A win is decided by union rather than user id, so players sharing my union get the same
        // effect.
        if (msg.WinnerUnion == fightController.MyContext.Union)
        {
            StartCoroutine(ShowEffect(this._winEffect, this._winEffectDuration, msg));
        }
        else
        {
            StartCoroutine(ShowEffect(this._loseEffect, this._loseEffectDuration, msg));
        }
    }

    /// <summary>
    /// Shows the effect for the configured duration in scaled time, closes this view and then opens
    /// the result view for the message.
    /// </summary>
    private IEnumerator ShowEffect(GameObject effect, float duration, INotifyFightSettleMsg msg)
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(duration);
        this.Close();
        ShowFightResult(msg);
    }

    #endregion
}
