/*
 * Spectator view of a line fight. The main checkerboard mirrors one watched player's grid, and
 * small boards show every other player who has a grid; clicking a small board swaps that player
 * into the main board. Opening creates the countdown timer and subscribes to FightManager.
 * Controller events are attached when opening completes, where OnReady builds the boards and
 * replays the current state. Closing detaches everything, destroys the timer and clears the
 * boards. State changes restart or stop the countdown, and each timer tick shows the remaining
 * time as m:ss.
 */
using System;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using AppCore.PropsSkills;
using AppCore.Utility;
using BaseTypes;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

public class UISpectateView : BaseLineFightView
{
    public const string VIEW_NAME = "UISpectateView";
    private delegate void ShowFightResultContext();
    
    [SerializeField]
    private Text currentSpectatedPlayer;
    [SerializeField]
    private Text endCountdownText;
    [SerializeField]
    private PlayerScoreDivisionInfo scoreDivisionInfo;
    [SerializeField]
    private CellCheckerboard myCheckerboard;
    [SerializeField]
    private OthersCellCheckerboard[] othersCheckerboard;
    [SerializeField]
    private SpectatorChatMsgList fightChatPnl;
    [SerializeField]
    private Text spentTime;

    public override CellCheckerboard MyCheckerboard => myCheckerboard;
    /// <summary>
    /// Created in DoOpenStart and destroyed in DoCloseStart. It is only switched on in states 3 and
    /// 4.
    /// </summary>
    private ITimer _countDownTimer;
    /// <summary>
    /// Last whole-second value shown. The label is rewritten only when this changes, and every
    /// state change resets it to 0.
    /// </summary>
    private int _remainSeconds;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        _remainSeconds = 0;
        // Ticks do nothing until a state change sets Active. The short interval lets the seconds
        // label follow RemainingTime closely.
        _countDownTimer = TimerFactory.Instance.Create(TimerType.Unity, "", false);
        _countDownTimer.Interval = 100;
        _countDownTimer.OnTick += OnCountdownTimerTick;
        // The small boards are reset before any fight data is bound to them.
        foreach (var checkerboard in othersCheckerboard)
        {
            checkerboard.UnInit();
        }

        var fightManager = Singleton<FightManager>.Instance;
        fightManager.OnBeforeNotifyQuitFight += OnBeforeNotifyQuitFight;
        var fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            // Shows the local player's score and division, not the spectated player's.
            scoreDivisionInfo.SetData(fightController.Map.GameMode, Singleton<PlayerManager>.Instance.MyPlayer);
        }
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        var fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            fightController.OnQuit += OnQuit;
            fightController.OnFirePropsSkillRsp += OnFirePropsSkillRsp;
            fightController.OnNotifyNoAnyCellCanConnect += OnNotifyNoAnyCellCanConnect;
            fightController.OnNotifyStateChanged += FightCtrller_OnNotifyStateChanged;
            // OnReady runs only when a controller exists. Without one the boards stay empty.
            OnReady(fightController);
        }
        fightChatPnl.Init();
    }

    protected override void DoCloseStart()
    {
        // Assumes DoOpenStart has already created the timer.
        _countDownTimer.OnTick -= OnCountdownTimerTick;
        _countDownTimer.Destroy();
        var fightManager = Singleton<FightManager>.Instance;
        fightManager.OnBeforeNotifyQuitFight -= OnBeforeNotifyQuitFight;
        var fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController != null)
        {
            fightController.OnQuit -= OnQuit;
            fightController.OnFirePropsSkillRsp -= OnFirePropsSkillRsp;
            fightController.OnNotifyNoAnyCellCanConnect -= OnNotifyNoAnyCellCanConnect;
            fightController.OnNotifyStateChanged -= FightCtrller_OnNotifyStateChanged;
        }
        myCheckerboard.UnInit();
        foreach (var checkerboard in othersCheckerboard)
        {
            // The click handlers were added in OnReady. Removing them here keeps them from piling
            // up if the view opens again.
            checkerboard.OnClickOthersCheckerboardEvent -= OnClickOthersBoard;
            checkerboard.UnInit();
        }

        CellCheckerboards.Clear();
        fightChatPnl.UnInit();
        base.DoCloseStart();
    }

    public void SetSpectatorSpentTime(TimeSpan time)
    {
        this.spentTime.text = time.ToStringWithUnit();
    }

    /// <summary>
    /// Spectators have no status bars, so the lookup always fails and returns a default status.
    /// </summary>
    public override bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status)
    {
        status = default;
        return false;
    }

    public void OnClickQuitFight()
    {
        DoOnClickQuiteFight();
    }

    /**
     * <summary>点击退出观战对局（不需要提示）</summary>
     */
    public void OnClickQuitFightWithoutHint()
    {
        var fightController = Singleton<FightManager>.Instance.Controller;
        if (fightController == null)
        {
            return;
        }
        
        // Quit is sent and its error code shown as a hint. If the local context's battle has not
        // ended, a controller that allows spectators then shows its latest settle message.
        HintUtility.ShowHintAtErrorCode(Singleton<FightManager>.Instance.Controller.Quit());
        if (!fightController.MyContext.BattleEnded) {
            if(fightController is IAllowSpectatorsPvpFightController allowSpectatorsFightController)
            {
                LinePVPFightView.ShowFightResult(allowSpectatorsFightController.LatestFightSettleMsg);
            }
        }
    }
    
    public void OnClickHelp()
    {
        UIViewManager.ShowView(UISettingView.VIEW_NAME);
    }

    protected virtual void DoOnReady(IFightController fightController)
    {

    }
    
    protected virtual void DoOnClickQuiteFight()
    {
        // Asks for confirmation first. Cancelling does nothing.
        ConfirmDialogView.Confirm(Language.QuitSpectateHint, ok =>
        {
            if (ok)
            {
                this.OnClickQuitFightWithoutHint();
            }
        });
    }

    private void FightCtrller_OnNotifyStateChanged(IFightController controller, int oldStateId, int newStateId)
    {
        // Every state change resets the seconds cache and hides the countdown. States 3 and 4 show
        // it again below.
        _remainSeconds = 0;
        endCountdownText.enabled = false;
        // Any state other than 0 hides the waiting indicator.
        if(newStateId != 0)
        {
            Waiting.Hide();
        }

        switch (newStateId)
        {
            case 3:
            case 4:
                    endCountdownText.enabled = true;
                    endCountdownText.text = string.Empty;
                    // Active is cleared before it is set, so a timer that is already running is
                    // switched off and on again.
                    _countDownTimer.Active = false;
                    _countDownTimer.Active = true;
                break;
            case 5:
                _countDownTimer.Active = false;
                // State 5 stops the timer and plays endSound. The label stays hidden because of
                // the reset above.
                UISound.GetInstance().PlayOneShot(endSound);
                break;
        }
    }

    private void OnClickOthersBoard(CellCheckerboard cellCheckerboard, IFightContext fightContext)
    {
        // Boards whose union has no grid in LineGrids are ignored.
        if (Singleton<FightManager>.Instance.Controller.LineGrids.TryGetValue(fightContext.Union, out var lineGrid))
        {
            SetMainBoard(fightContext, lineGrid);
        }
    }

    private void SetMainBoard(IFightContext fightContext, IClientSyncLineGrid lineGrid)
    {
        // UnInit before Init drops the previous player's grid binding.
        myCheckerboard.UnInit();
        myCheckerboard.Init(fightContext, lineGrid, false, true);
        if (fightContext is PVPFightContext pvpFightContext)
        {
            currentSpectatedPlayer.text = pvpFightContext.Nickname;
        }

    }
    
    private void OnReady(IFightController ctrller)
    {
        var gameMode = ctrller.Map.GameMode;
        // Counts other players who have a grid. The first one also becomes the main board, and
        // othersCheckerboard needs a slot for each of them.
        var index = 0;
        foreach (var pair in ctrller.Contexts)
        {
            var (userId, fightContext) = pair;
            // Skips the local user and any context whose union has no grid.
            if (ctrller.LineGrids.TryGetValue(fightContext.Union, out var lineGrid) && userId != PlayerManager.MyUserId)
            {
                if (index == 0)
                {
                    SetMainBoard(fightContext, lineGrid);
                }
                var otherCheckerboard = othersCheckerboard[index++];
                otherCheckerboard.Init(gameMode, fightContext, lineGrid, false, true);
                otherCheckerboard.OnClickOthersCheckerboardEvent += OnClickOthersBoard;
            }
        }
        
        // Replays the current state as both old and new, so the countdown and the waiting
        // indicator match a fight that is already running.
        FightCtrller_OnNotifyStateChanged(ctrller, ctrller.StateId, ctrller.StateId);
        // Hook for subclasses, called after the boards are built.
        DoOnReady(ctrller);
    }

    private void OnFirePropsSkillRsp(IFightController controller, int code, BasePropsSkill skill)
    {
        HintUtility.ShowHintAtErrorCode(code);
        // The spectator view still passes skill responses to the base skill panel.
        skillOperationPnl.OnFireRsp(code, skill);
    }

    private void OnNotifyNoAnyCellCanConnect(IFightController controller)
    {
        if(controller.Map.IsPropsMode)
        {
            // Suggests that props only when the map is in props mode.
            HintUtility.ShowHint(Language.SuggestUseChongLieProps);
        }
    }

    private void OnQuit(IFightController ctrller, int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
    }

    private void OnBeforeNotifyQuitFight(FightManager fightManager)
    {
        // The view closes itself before FightManager announces the quit.
        this.Close();
    }
    

    private void OnCountdownTimerTick(ITimer timer)
    {
        var controller = Singleton<FightManager>.Instance.Controller;
        if (controller != null)
        {
            // In state 3, SeriousBattleStateDuration is added to RemainingTime.
            long endTime = controller.RemainingTime;
            if (controller.StateId == 3)
            {
                endTime += controller.SeriousBattleStateDuration;
            }

            // Rounds milliseconds to whole seconds. For example, 61400 gives 61, which is shown as
            // 1:01.
            int time = Mathf.RoundToInt(endTime / 1000.0f);
            if (_remainSeconds != time)
            {
                _remainSeconds = time;
                var timeSpan = TimeSpan.FromSeconds(time);
                endCountdownText.text = timeSpan.ToString("m\\:ss");
            }
        }
    }
}
