/*
 * Drives the contest version of the PVP fight screen. On open it subscribes to the fight manager's
 * contest settle notification and prepares the short rankings panel in a hidden state. Once the
 * controller is ready, it follows the fight state to show or hide the obsolete-score hint. A
 * settle message opens the contest result view. Subscriptions made in DoOpenStart and DoOnReady
 * are removed in DoCloseStart, before the base close runs.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using DG.Tweening;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <see cref="ContestFightController"/> 绑定的View类，以 <see cref="BasePvpFightView"/>为基类继续开发
/// </summary>
public class LineContestFightView : BasePvpFightView
{
    #region Const & Readonly

    /// <summary>
    /// 视图名称，不应改变
    /// </summary>
    public const string VIEW_NAME = "LineContestFightView";

    #endregion

    #region Serialized Fields

    /// <summary>
    /// 过期分数提示的 GameObject
    /// </summary>
    [SerializeField]
    private GameObject _obsoleteScoreHint;
    /// <summary>
    /// 过期分数提示的 Text
    /// </summary>
    [SerializeField]
    private Text _obsoleteScoreHintText;
    /// <summary>
    /// 排名
    /// </summary>
    [SerializeField]
    private ContestShortRankingsPnl _contestShortRankingsPnl;
    #endregion

    #region Unity equation methods

    #endregion

    #region Protected & Public Methods Override

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        FightManager fightManager = Singleton<FightManager>.Instance;
        // This subscription is removed in DoCloseStart. Without that removal, the fight manager
        // would keep calling into a closed view.
        fightManager.OnNotifyContestFightSettleMsg += this.OnNotifyContestFightSettleMsg;
        // The hint starts hidden; only OnNotifyStateChanged turns it on.
        this._obsoleteScoreHint.gameObject.SetActive(false);
        this._contestShortRankingsPnl.Init();
        // The panel is initialised but kept hidden. Nothing in this view shows it.
        this._contestShortRankingsPnl.Show(false);
    }

    protected override void DoCloseStart()
    {
        this._contestShortRankingsPnl.UnInit();
        this._contestShortRankingsPnl.Show(false);
        FightManager fightManager = Singleton<FightManager>.Instance;
        fightManager.OnNotifyContestFightSettleMsg -= this.OnNotifyContestFightSettleMsg;
        // The controller may already be gone at close. The state-change subscription from
        // DoOnReady is removed only while a controller still exists.
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            fightController.OnNotifyStateChanged -= this.OnNotifyStateChanged;
        }
        // The base close runs last, after this view's own handlers are detached.
        base.DoCloseStart();
    }

    protected override void DoOnReady(IFightController fightController)
    {
        // Calling the handler with the current state as both old and new state syncs the hint
        // before subscribing. This way a view that becomes ready during standby still shows the
        // hint.
        this.OnNotifyStateChanged(fightController, fightController.StateId, fightController.StateId);
        fightController.OnNotifyStateChanged += this.OnNotifyStateChanged;
    }

    protected override void DoOnClickQuiteFight()
    {
        ConfirmDialogView.Confirm(Language.QuitContestFightHint, ok =>
        {
        });
    }

    protected override void DoBeforeNotifyQuitFight(IFightController fightController, bool escape)
    {
        // Every quit notification closes this view, whether or not it was an escape.
        this.Close();
    }

    protected override bool ResponseHeadIconLongPress() => true;

    protected override bool ResponseSkillIconLongPress() => true;

    #endregion

    #region Private & Internal Event listen method

    private void OnNotifyContestFightSettleMsg(FightManager fightManager, NotifyContestSettleMsg msg)
    {
        // A settle arriving with no controller is ignored, so no result view opens.
        if (fightManager.Controller != null)
        {
            ((ContestFightResultView)UIViewManager.ShowView("ContestFightResultView"))
                .SetSettleData(msg);
        }
    }

    private void OnNotifyStateChanged(IFightController fightController, int oldStateId, int currentStateId)
    {
        if (currentStateId == PVPFightStateId.WaitClientReportStandbyState)
        {
            // The obsolete score is read once when the standby state is entered. The text is not
            // refreshed while the state lasts.
            this._obsoleteScoreHintText.text = string.Format(Language.ObsoleteScoreHint, Singleton<ContestManager>.Instance.ObsoleteScore);
            this._obsoleteScoreHint.gameObject.SetActive(true);
        }
        else
        {
            // Every state other than waiting for the standby report hides the hint.
            this._obsoleteScoreHint.gameObject.SetActive(false);
        }
    }
    #endregion
}
