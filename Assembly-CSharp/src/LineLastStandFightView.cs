/*
 * Runs the last-stand fight screen from opening to settlement. DoOpenStart resets the effects,
 * creates a system timer and subscribes to the fight manager. DoOpenComplete hooks the
 * controller's events and reports ready. The controller's OnReady then builds my board, the player
 * status and attack mode panels, skills, chat and the system message handlers, reports standby and
 * enters the fight. State changes drive the countdown text and timer, and a settle message plays a
 * win or lose effect before this view closes and the settle view opens. DoCloseStart and DoClear
 * detach what those steps attached, with the base close last.
 */
using AppCore;
using AppCore.Controllers;
using AppCore.PropsSkills;
using AppCore.Utility;
using Common;
using DG.Tweening;
using Models;
using Models.Interface;
using Models.Msgs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <see cref="LastStandFightController"/> 绑定的 View 类，以<see cref="BaseLineFightView"/>为基类继续开发
/// <para>分层功能管理代码会尽量放在 <see cref="LastStandPlayerStatusManager"/> 和 <see cref="LastStandFightSystemMsgDispatchers"/> 里面</para>
/// </summary>
public class LineLastStandFightView : BaseLineFightView
{
    #region Const & Readonly

    /// <summary>
    /// 视图名称，不应改变
    /// </summary>
    public const string VIEW_NAME = "UILastStandFightView";

    #endregion

    #region Serialized Fields

    /// <summary>
    /// 显示当前地图名的 Text
    /// </summary>
    [SerializeField]
    private Text _mapName;
    /// <summary>
    /// 倒计时警告秒数
    /// </summary>
    [SerializeField]
    private int finalCountdownWarnSecond;
    /// <summary>
    /// 警告音效
    /// </summary>
    [SerializeField]
    private string finalCountdownWarnSound;
    /// <summary>
    /// 显示剩余秒数的 Text
    /// </summary>
    [SerializeField]
    private Text endCountdownText;
    /// <summary>
    /// 音效播放器
    /// </summary>
    [SerializeField]
    private EffectSound _effectSoundPlayer;
    /// <summary>
    /// 分数信息
    /// </summary>
    [SerializeField]
    private PlayerScoreDivisionInfo scoreDivisionInfo;
    /// <summary>
    /// 我的棋盘控制器
    /// </summary>
    [SerializeField]
    private CellCheckerboard myCheckerboard;
    /// <summary>
    /// 其他玩家棋盘控制器
    /// </summary>
    [SerializeField]
    private OthersCellCheckerboard[] othersCheckerboard;
    /// <summary>
    /// 聊天面板
    /// </summary>
    [SerializeField]
    private FightChatPnl fightChatPnl;
    /// <summary>
    /// 攻击模式面板
    /// </summary>
    [SerializeField]
    private AttackModePnl _attackModePnl;
    /// <summary>
    /// 已完成战斗灰色蒙板
    /// </summary>
    [SerializeField]
    private CanvasGroup grayMask;
    /// <summary>
    /// 战斗消耗时间显示
    /// </summary>
    [SerializeField]
    private Text spentTime;
    /// <summary>
    /// 玩家对局状况管理者
    /// </summary>
    [SerializeField]
    private LastStandPlayerStatusManager _playerStatusManager;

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

    #region Protected & Public Properties Implement

    /// <inheritdoc/>
    public override CellCheckerboard MyCheckerboard => myCheckerboard;

    #endregion

    #region Private Fields

    /// <summary>
    /// 战斗系统消息分发器
    /// </summary>
    private LastStandFightSystemMsgDispatchers _fightSystemMsgDispatchers = new LastStandFightSystemMsgDispatchers();

    /// <summary>
    /// 战斗系统消息处理器
    /// </summary>
    private LastStandFightSystemMsgHandlers _fightSystemMsgHandlers = new LastStandFightSystemMsgHandlers();

    /// <summary>
    /// 倒数计时器，用于显示剩余游戏时间
    /// </summary>
    private ITimer _countDownTimer;

    /// <summary>
    /// 剩余多少秒，用于更新界面显示
    /// </summary>
    private int _remainSeconds;

    #endregion

    #region Private Types

    private delegate void ShowFightResultContext();

    #endregion

    #region Unity event functions

    #endregion

    #region Protected & Public Methods Override

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        this._winEffect.SetActive(false);
        this._loseEffect.SetActive(false);
        // -1 acts as a "nothing shown yet" marker. The tick redraws only when the rounded second
        // differs from this field, so the first tick after a reset always writes the text.
        this._remainSeconds = -1;
        this._countDownTimer = TimerFactory.Instance.Create(TimerType.System);
        // The tick polls the controller's remaining time at this interval but redraws only when
        // the rounded second changes. A short interval keeps the shown second close to the
        // controller's time.
        this._countDownTimer.Interval = 100;
        // The timer is created inactive here. FightCtrller_OnNotifyStateChanged switches it on in
        // the battling states and off at battle end.
        this._countDownTimer.OnTick += this.OnCountdownTimerTick;

        this.grayMask.gameObject.SetActive(false);
        // Every opponent board is reset on open, so nothing from a previous fight stays bound.
        foreach (var opponentCheckerboard in this.othersCheckerboard)
        {
            opponentCheckerboard.UnInit();
        }
        FightManager fightManager = Singleton<FightManager>.Instance;
        // Both fight manager subscriptions are paired with removals in DoCloseStart.
        fightManager.OnBeforeNotifyQuitFight += this.OnBeforeNotifyQuitFight;
        fightManager.OnNotifyLastStandFightSettle += this.OnNotifyLastStandFightSettle;
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        // The controller can be null at open. In that case the score division info is left
        // unfilled.
        if (fightController != null)
        {
            this.scoreDivisionInfo.SetData(fightController.Map.GameMode, Singleton<PlayerManager>.Instance.MyPlayer);
        }
        // The map name stays blank until OnReady fills it from the line grid define.
        this._mapName.text = string.Empty;
        this._playerStatusManager.HideAll();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            // Only PVP controllers expose the system ChongLie grid event, so other controllers
            // skip it.
            if (fightController is IPVPFightController pvpFightController)
            {
                pvpFightController.OnSystemChongLieGrid += this.OnSystemChongLieGrid;
            }
            fightController.OnReady += this.OnReady;
            fightController.OnQuit += this.OnQuit;
            fightController.OnFirePropsSkillRsp += this.OnFirePropsSkillRsp;
            fightController.OnNotifyNoAnyCellCanConnect += this.OnNotifyNoAnyCellCanConnect;
            fightController.OnNotifyStateChanged += this.FightCtrller_OnNotifyStateChanged;
            // ReportReady returns an error code, which is shown as a hint. The controller later
            // answers through OnReady, which does the real setup.
            HintUtility.ShowHintAtErrorCode(fightController.ReportReady());
            var gameMusic = GameMusic.GetInstance();
            gameMusic.Play(fightController.Map.Bgm);
        }
    }

    protected override void DoCloseStart()
    {
        // The timer is detached and destroyed first, so no tick touches the view while it is being
        // torn down.
        this._countDownTimer.OnTick -= this.OnCountdownTimerTick;
        this._countDownTimer.Destroy();
        FightManager fightManager = Singleton<FightManager>.Instance;
        fightManager.OnNotifyLastStandFightSettle -= this.OnNotifyLastStandFightSettle;
        fightManager.OnBeforeNotifyQuitFight -= this.OnBeforeNotifyQuitFight;
        // The teardown mirrors what OnReady set up: skills, player status, my board and its click
        // handler, then the message handlers and dispatchers.
        this.UnInitSkills();
        this._playerStatusManager.UnInit();
        this._playerStatusManager.OnOtherPlayerClickEvent -= this.SelectOtherPlayer;
        this.myCheckerboard.OnClickCellItemEvent -= this.OnClickCellItem;
        this.myCheckerboard.UnInit();
        foreach (var item in this.othersCheckerboard)
        {
            item.OnClickOthersCheckerboardEvent -= this.OnClickOthersBoard;
            item.UnInit();
        }
        // The map from user id to board is emptied, so entries added in OnReady do not carry over
        // to a later fight.
        this.CellCheckerboards.Clear();
        this._fightSystemMsgHandlers.UnInit();
        this._fightSystemMsgDispatchers.UnInit();

        // 放下面
        base.DoCloseStart();
    }

    /// <summary>
    /// Detaches everything DoOpenComplete and OnReady hooked on the controller. This is skipped
    /// entirely when no controller remains. OnBeforeNotifyQuitFight also calls it directly.
    /// </summary>
    protected override void DoClear()
    {
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            this.fightChatPnl.UnInit(fightController);
            // The cast requires the controller to be a LastStandFightController. Any other
            // controller type throws InvalidCastException here, and the same applies to the casts
            // in OnReady.
            this._attackModePnl.UnInit((LastStandFightController)fightController);
            if (fightController is IPVPFightController pvpFightController)
            {
                pvpFightController.OnSystemChongLieGrid -= this.OnSystemChongLieGrid;
            }
            fightController.OnReady -= this.OnReady;
            fightController.OnQuit -= this.OnQuit;
            fightController.OnFirePropsSkillRsp -= this.OnFirePropsSkillRsp;
            fightController.OnNotifyNoAnyCellCanConnect -= this.OnNotifyNoAnyCellCanConnect;
            fightController.OnNotifyStateChanged -= this.FightCtrller_OnNotifyStateChanged;
        }
        base.DoClear();
    }

    /// <summary>
    /// Resolves a user's status through the player status manager. On a miss it returns false with
    /// a null status.
    /// </summary>
    public override bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status)
    {
        if (this._playerStatusManager.GetPlayerStatus(userId, out LastStandPlayerStatus lstStatus))
        {
            status = lstStatus;
            return true;
        }
        status = null;
        return false;
    }

    #endregion

    #region Unity Editor event functions

    /// <summary>
    /// The button entry point goes through the virtual DoOnClickQuiteFight, so a subclass can
    /// change or drop the confirmation.
    /// </summary>
    public void OnClickQuitFight()
    {
        this.DoOnClickQuiteFight();
    }

    /// <summary>
    /// Quits at once and shows the returned code as a hint. Nothing happens when there is no
    /// controller.
    /// </summary>
    public void OnClickQuitFightWithoutHint()
    {
        IFightController fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            HintUtility.ShowHintAtErrorCode(fightController.Quit());
        }
    }

    public void OnClickHelp()
    {
        UIViewManager.ShowView(UISettingView.VIEW_NAME);
    }

    #endregion

    #region Event Invoke

    /// <summary>
    /// An empty hook that OnReady calls after the initial state sync and before ReportStandby.
    /// </summary>
    protected virtual void DoOnReady(IFightController fightController)
    {

    }

    protected virtual void DoOnClickQuiteFight()
    {
        // The quit runs only if the player confirms. Cancelling leaves the fight untouched.
        ConfirmDialogView.Confirm(Language.QuitPVPFightHint, ok =>
        {
            if (ok)
            {
                this.OnClickQuitFightWithoutHint();
            }
        });
    }

    #endregion

    #region Private & Internal Event listen method

    /// <summary>
    /// Every state change first resets the countdown marker and hides the countdown text. Only the
    /// battling states turn the text back on.
    /// </summary>
    private void FightCtrller_OnNotifyStateChanged(IFightController controller, int oldStateId, int newStateId)
    {
        this._remainSeconds = -1;
        this.endCountdownText.enabled = false;
        // The waiting indicator is hidden in every state except the standby-report wait.
        if (newStateId != PVPFightStateId.WaitClientReportStandbyState)
        {
            Waiting.Hide();
        }
        // The ready countdown is stopped on every change and restarted only for ReadyBattleState,
        // using the controller's remaining time.
        this.fightReadyCountdown.Stop();
        switch (newStateId)
        {
            case PVPFightStateId.ReadyBattleState:
                this.fightReadyCountdown.StartCount(controller.RemainingTime);
                break;
            case PVPFightStateId.RelaxedBattlingState:
                this.endCountdownText.enabled = true;
                this.endCountdownText.text = string.Empty;
                // The timer is set off and then on, so it ends up active whether or not it was
                // running. Combined with the -1 marker, the next tick redraws the text.
                this._countDownTimer.Active = false;
                this._countDownTimer.Active = true;
                // FightStart runs only on the direct step from ready to relaxed battling. The
                // initial sync call from OnReady passes equal old and new states, so it never
                // starts the fight twice.
                if (oldStateId == PVPFightStateId.ReadyBattleState)
                {
                    this.FightStart(controller);
                }
                break;
            case PVPFightStateId.SeriousBattlingState:
            case PVPFightStateId.LastStandSpawnState:
                this.endCountdownText.enabled = true;
                this.endCountdownText.text = string.Empty;
                this._countDownTimer.Active = false;
                this._countDownTimer.Active = true;
                // The hint appears only on non-props maps and only when stepping from relaxed to
                // serious battling. The duration is in milliseconds divided with integer division,
                // so 30000 shows 30 and 29999 shows 29. If the controller reports a first
                // completed player, the hint names them.
                if (!controller.Map.IsPropsMode && oldStateId == PVPFightStateId.RelaxedBattlingState)
                {
                    PVPFightContext lstFightContext = controller.FirstCompletedBattlePlayer as PVPFightContext;
                    HintUtility.ShowHint(lstFightContext == null
                        ? string.Format(Language.SeriousBattlingStateHint, controller.SeriousBattleStateDuration / 1000L)
                        : string.Format(Language.FirstCompleteBattleHint1, lstFightContext.Nickname, controller.SeriousBattleStateDuration / 1000L));
                }
                break;
            case PVPFightStateId.BattleendState:
                // The countdown stops at battle end. The end sound plays once per entry into this
                // state.
                this._countDownTimer.Active = false;
                UISound.GetInstance().PlayOneShot(this.endSound);
                break;
            case PVPFightStateId.BattleSettleState:
                // The settle state needs no change here, because the settlement arrives through
                // OnNotifyLastStandFightSettle.
                break;
        }
    }

    private void OnClickOthersBoard(CellCheckerboard cellCheckerboard, IFightContext fightContext)
    {
        // A click on an opponent board follows the same selection path as a click in the player
        // status manager.
        this.SelectOtherPlayer(fightContext);
    }

    private void SelectOtherPlayer(IFightContext fightContext)
    {
        int userId = fightContext.UserId;
        this.skillOperationPnl.OnClickPlayer(userId);
    }

    private void OnClickCellItem(CellItem cellItem)
    {
        this.skillOperationPnl.OnClickLineCell(cellItem);
    }

    private void OnReady(IFightController ctrller)
    {
        // The cast requires the controller's line grid define to be a Define.
        this._mapName.text = ((Define)ctrller.LineGridFileDefine).DisplayName;
        // With advance present enabled, my board is built from the controller's front buff grid.
        // Otherwise it is built from the LineGrids entry keyed by my context's Union, and my board
        // stays uninitialised if no entry exists. In both branches only my own user id gets a
        // board.
        if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent)
        {
            foreach (var kv in ctrller.Contexts)
            {
                (int userId, IFightContext tmpFightContext) = kv;
                IFightContext fightContext = tmpFightContext;
                if (userId == PlayerManager.MyUserId)
                {
                    this.myCheckerboard.Init(fightContext, ctrller.MyLineGridFrontBuff, true, false, GameType.PVP);
                    this.myCheckerboard.OnClickCellItemEvent += this.OnClickCellItem;
                    this.CellCheckerboards.Add(fightContext.UserId, this.myCheckerboard);
                }

            }
        }
        else
        {
            foreach (var kv in ctrller.Contexts)
            {
                (int userId, IFightContext tmpFightContext) = kv;
                IFightContext fightContext = tmpFightContext;
                // The grid lookup is by union, not by user id.
                if (ctrller.LineGrids.TryGetValue(fightContext.Union, out IClientSyncLineGrid lineGrid))
                {
                    if (userId == PlayerManager.MyUserId)
                    {
                        this.myCheckerboard.Init(fightContext, lineGrid, true, false, GameType.PVP);
                        this.myCheckerboard.OnClickCellItemEvent += this.OnClickCellItem;
                        this.CellCheckerboards.Add(fightContext.UserId, this.myCheckerboard);
                    }
                }
            }
        }

        // 生存模式特殊界面初始化
        this._playerStatusManager.Init((LastStandFightController)ctrller);
        this._attackModePnl.Init((LastStandFightController)ctrller);
        // A click on another player in the status manager selects that player for the skill panel.
        this._playerStatusManager.OnOtherPlayerClickEvent += this.SelectOtherPlayer;

        // 技能按钮界面初始化
        this.InitSkills(ctrller, "Views/Fight/PVPPropsItem", true);

        // 更新当前界面状态
        this.FightCtrller_OnNotifyStateChanged(ctrller, ctrller.StateId, ctrller.StateId);

        // 通知玩家加载完成并进入Standby状态
        this.DoOnReady(ctrller);
        // The order matters: the state is synced and DoOnReady runs before standby is reported,
        // and chat, message handlers and EnterFight follow afterwards.
        ctrller.ReportStandby();

        // 聊天面板初始化
        this.fightChatPnl.Init(ctrller);

        // 战斗进行过程中的系统消息管理器初始化
        this._fightSystemMsgHandlers.Init();
        // The dispatchers are bound to this controller and to the shared handlers manager
        // singleton. DoCloseStart undoes both.
        this._fightSystemMsgDispatchers.Init((LastStandFightController)ctrller, Singleton<FightSystemMsgHandlersManager>.Instance);

        // 战斗正式开始
        this.EnterFight(ctrller);
    }

    private void OnFirePropsSkillRsp(IFightController controller, int code, BasePropsSkill skill)
    {
        // The code is shown as a hint, and the skill panel receives it either way, so it sees
        // failures as well as successes.
        HintUtility.ShowHintAtErrorCode(code);
        this.skillOperationPnl.OnFireRsp(code, skill);
    }

    private void OnNotifyNoAnyCellCanConnect(IFightController controller)
    {
        // A suggestion to use ChongLie props appears only in props mode. Otherwise a board with no
        // connectable cell gets no message.
        if (controller.Map.IsPropsMode)
        {
            HintUtility.ShowHint(Language.SuggestUseChongLieProps);
        }
    }

    private void OnQuit(IFightController ctrller, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    private void OnBeforeNotifyQuitFight(FightManager fightManager)
    {
        // This is read before LeaveFight and DoClear tear the fight down. Only a player whose own
        // battle has not completed closes at once. Otherwise the view stays open and keeps its
        // settle subscription, so the win or lose effect can still play.
        bool isFailed = !fightManager.Controller.MyContext.CompletedBattle;
        this.LeaveFight(fightManager.Controller);
        this.DoClear();
        if (isFailed)
        {
            this.Close();
        }
    }

    /// <summary>
    /// 系统冲列回调
    /// </summary>
    /// <param name="union">列号</param>
    /// <param name="durationMs">冲列持续时间</param>
    private void OnSystemChongLieGrid(int union, double durationMs)
    {
        // Only a ChongLie on the union shown on my board reacts. Other unions are ignored.
        if (this.myCheckerboard.FightContext.Union == union)
        {
            // Milliseconds become rounded seconds. For example, 4600 shows 5, and 2500 shows 2,
            // because Math.Round rounds a midpoint to the even number.
            HintUtility.ShowHint(string.Format(Language.SystemChongLieHint, Math.Round(durationMs / 1000)));
            this.myCheckerboard.JinShouCountdown(durationMs);
        }
    }

    private void OnNotifyLastStandFightSettle(FightManager fightManager, NotifyLastStandSettleMsg msg)
    {
        // IsWin alone decides which effect and duration are used.
        if (msg.IsWin)
        {
            StartCoroutine(ShowEffect(this._winEffect, this._winEffectDuration, msg));
        }
        else
        {
            StartCoroutine(ShowEffect(this._loseEffect, this._loseEffectDuration, msg));
        }
    }

    private void OnCountdownTimerTick(ITimer timer)
    {
        IFightController ctrller = Singleton<FightManager>.Instance.Controller;
        if (ctrller != null)
        {
            // Remaining milliseconds are rounded to whole seconds. For example, 59600 becomes 60
            // and displays as 1:00.
            int remainSeconds = Mathf.RoundToInt(ctrller.RemainingTime / 1000f);
            if (this._remainSeconds != remainSeconds)
            {
                this._remainSeconds = remainSeconds;
                TimeSpan remainingTime = TimeSpan.FromSeconds(remainSeconds);
                // The m format gives only the minutes component, so hours are dropped. For
                // example, 3900 seconds shows 5:00.
                this.endCountdownText.text = remainingTime.ToString(@"m\:ss");
            }
        }
    }

    /// <summary>
    /// Shows the effect, waits the configured duration in scaled time, closes this view and then
    /// opens the settle view, handing it the message through CustomAction.
    /// </summary>
    private IEnumerator ShowEffect(GameObject effect, float duration, NotifyLastStandSettleMsg msg)
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(duration);

        this.Close();

        UIViewManager.ShowView("UILastStandModeSettleView")
            .CustomAction(msg);
    }

    #endregion
}
