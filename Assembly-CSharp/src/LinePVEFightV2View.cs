/*
 * Drives the in-fight screen for a single-player line-connect level. When it opens, it hooks into
 * the fight manager and the PVE fight controller. Once the controller reports ready, it builds the
 * local board, level targets, bomb progress and skills. After that it reacts to state, time, bomb,
 * quit and settle notifications. DoOpenStart and DoOpenComplete add the handlers and DoClear
 * removes them, so the two lists must stay matched. Three private fields carry state between
 * handlers: _updateCountdown gates the per-frame timer refresh in Update, _countdownSecond holds
 * the last whole second pushed, and _reportGuideStep tells OnChangedToTop to restart guide steps.
 */
using Common;
using Models;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using AppCore.Controllers;
using AppCore.PropsSkills;
using AppCore.Utility;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using AppCore.Views.ChuZhi;

/// <summary>
/// 副本游戏界面
/// </summary>
public class LinePVEFightV2View : BaseLineFightView
{
    public const string VIEW_NAME = "UILinePVEFightV2View";

    [SerializeField] private Text chapterLabel;
    [SerializeField] private PveLevelTargetsController _levelTargetsController;
    [SerializeField] private PveBombGettingProgress _pveBombGettingProgress;
    [SerializeField] private StarsGraduationV2 starsGraduation;
    [SerializeField] private CellCheckerboard myCheckerboard;
    [SerializeField] private UIGuideStep _pveGuideStep;
    [SerializeField] private LevelTargetAminEvent _levelTargetAminEvent;
    /// <summary>
    /// Sound played once after a successful bomb response, once the explosion effects have been
    /// started.
    /// </summary>
    [SerializeField] private string _useBombSuccessAudio;
    
    /// <summary>
    /// Exposes the serialized board to the base class so it works with this view's own board.
    /// </summary>
    public override CellCheckerboard MyCheckerboard => myCheckerboard;

    
    /// <summary>
    /// The guide step starts disabled and unflagged; only entering the playing state (2) turns it
    /// on.
    /// </summary>
    protected override void DoInit()
    {
        base.DoInit();
        
        _reportGuideStep = false;
        _pveGuideStep.enabled = false;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        // Reset to -1 so the first counted frame sees a new second and refreshes the label; for
        // example, 59400 ms rounds to 59, which differs from -1.
        _countdownSecond = -1;

        _updateCountdown = false;
        // The controller may not exist yet, so title and stars are filled only when it does;
        // OnReady resets the stars again later.
        var fightController = FightManager.Instance.Controller;
        // Manager-level events are added here, and controller-level ones in DoOpenComplete;
        // DoClear removes both sets.
        FightManager.Instance.OnBeforeNotifyQuitFight += OnBeforeNotifyQuitFight;
        FightManager.Instance.OnNotifyPVEFightSettleMsg += OnNotifyFightSettleMsg;
        if (fightController != null)
        {
            chapterLabel.text = fightController.Map.PVELevel.Title2;
            starsGraduation.Reset(fightController.Map);
        }

        _reportGuideStep = false;
        _pveGuideStep.enabled = false;
        // Turns on the target animation's raycast mask from the moment the view opens.
        _levelTargetAminEvent.ShowRaycastMask(true);
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        // Only a PVE controller gets these handlers; with any other controller type nothing is
        // subscribed and ready is not reported here.
        if (FightManager.Instance.Controller is PVEFightController ctrller)
        {
            ctrller.OnReady += OnReady;
            ctrller.OnQuit += OnQuit;
            ctrller.OnFirePropsSkillRsp += OnFirePropsSkillRsp;
            ctrller.OnNotifyNoAnyCellCanConnect += OnNotifyNoAnyCellCanConnect;
            ctrller.OnNotifyStateChanged += FightCtrller_OnNotifyStateChanged;
            ctrller.OnNotifyStateDurationChanged += FightCtrller_OnNotifyStateDurationChanged;
            ctrller.OnUseBombRsp += FightCtrller_OnUseBombRsp;
            ctrller.OnNotifyGetScoreBomb += FightCtrller_OnNotifyGetScoreBomb;

            // Ready is reported only after OnReady is subscribed just above, so the ready callback
            // that builds the board is not missed; the returned error code goes to the hint
            // helper.
            HintUtility.ShowHintAtErrorCode(ctrller.ReportReady());
            // BGM
            GameMusic.GetInstance().Play(ctrller.Map.Bgm);
        }
    }
    
    protected override void DoClear()
    {
        base.DoClear();

        // DoClear also runs from OnBeforeNotifyQuitFight, and removing a delegate that is not
        // attached is a no-op in C#, so a repeated clear does no harm here.
        FightManager.Instance.OnNotifyPVEFightSettleMsg -= OnNotifyFightSettleMsg;
        FightManager.Instance.OnBeforeNotifyQuitFight -= OnBeforeNotifyQuitFight;
        // Pairs with InitSkills in OnReady.
        UnInitSkills();
        if (FightManager.Instance.Controller is PVEFightController ctrller)
        {
            ctrller.OnReady -= OnReady;
            ctrller.OnQuit -= OnQuit;
            ctrller.OnFirePropsSkillRsp -= OnFirePropsSkillRsp;
            ctrller.OnNotifyNoAnyCellCanConnect -= OnNotifyNoAnyCellCanConnect;
            ctrller.OnNotifyStateChanged -= FightCtrller_OnNotifyStateChanged;
            ctrller.OnNotifyStateDurationChanged -= FightCtrller_OnNotifyStateDurationChanged;
            ctrller.OnUseBombRsp -= FightCtrller_OnUseBombRsp;
            ctrller.OnNotifyGetScoreBomb -= FightCtrller_OnNotifyGetScoreBomb;

            // Child widgets are torn down only for a PVE controller; the bomb progress gets the
            // same PVEFightContext cast that OnReady used to initialise it.
            _levelTargetsController.UnInit(ctrller);
            _levelTargetAminEvent.UnInit(ctrller);
            _pveBombGettingProgress.UnInit(ctrller, (PVEFightContext)ctrller.MyContext);
        }
        
        // Board teardown runs whatever the controller type; clearing CellCheckerboards drops the
        // entry that OnReady added.
        myCheckerboard.OnClickCellItemEvent -= OnClickCellItem;
        myCheckerboard.UnInit();
        CellCheckerboards.Clear();

        _reportGuideStep = false;
        _pveGuideStep.enabled = false;
    }

    /// <summary>
    /// 返回到顶层视图
    /// </summary>
    public override void OnChangedToTop()
    {
        base.OnChangedToTop();
        
        // 检测是否需要重启引导步骤
        if (_reportGuideStep)
        {
            // Switching enabled off and back on runs each guide step's OnDisable and OnEnable, so
            // a guide covered by another view restarts.
            foreach (var guideStep in GetComponentsInChildren<UIGuideStep>())
            {
                guideStep.enabled = false;
                guideStep.enabled = true;
            }
        }
    }
    
    /// <summary>
    /// There is no other player to look up in PVE, so this reports not found with a null status.
    /// </summary>
    public override bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status)
    {
        status = null;
        return false;
    }

    /// <summary>
    /// 订阅战斗状态变化委托
    /// </summary>
    private void FightCtrller_OnNotifyStateChanged(IFightController controller, int oldStateId, int newStateId)
    {
        // Each state change first turns off the countdown and the guide; only the states that need
        // them (2 and 5 for the countdown, 2 for the guide) switch them back on below.
        _updateCountdown = false;
        _pveGuideStep.enabled = false;

        // 战斗状态不等于准备时隐藏loading
        if (newStateId != 0)
        {
            Waiting.Hide();
        }
        
        // The pre-fight ready countdown is stopped on every transition, including a replay of the
        // current state from OnReady.
        fightReadyCountdown.Stop();
        
        // 退出上一个状态
        _levelTargetAminEvent.UnInit(controller);
        
        // 进入该状态
        switch (newStateId)
        {
            // 初始化
            case 0:
                break;
            // 目标显示状态
            case 1:
                // Target animation is started only for the target display state, after being
                // uninitialised above for every transition.
                _levelTargetAminEvent.Init(controller);
                break;
            // 游戏中状态
            case 2:
                _pveGuideStep.enabled = true;
                _reportGuideStep = true;
                _updateCountdown = true;
                // Pushes the remaining time at once instead of waiting for Update to notice a new
                // second.
                starsGraduation.UpdateRemainTime(controller.RemainingTime);
                break;
            // 没有任何可消除方块
            case 3:
                break;
            // 结算前状态, 处理错误状态下无法结算的问题
            case 4:
                // Pooled lists are returned in finally so an exception while searching does not
                // keep them; they are cleared first in case a rented list is not empty.
                List<LineCellPair> lineCellPair = ListPool<LineCellPair>.Instance.Rent();
                List<LinePoint> linePoints = ListPool<LinePoint>.Instance.Rent();
                try
                {
                    lineCellPair.Clear();
                    linePoints.Clear();
                    // If a connectable pair is found, the first one is traced through the grid
                    // with LinkChecker, both ends blink, and a half-second connect effect draws
                    // the route as a hint.
                    if (controller.MyLineGrid.DetectConnectCellPair(1, lineCellPair))
                    {
                        var pair = lineCellPair[0];
                        LinkChecker.Check(controller.MyLineGrid,
                            pair.StartCell.LinePoint,
                            pair.EndCell.LinePoint,
                            linePoints);
                        // Traced grid points become board corner positions so the effect follows
                        // the actual path.
                        Vector3[] vector3s = myCheckerboard.CellCtrller.GetCornersPosition(linePoints);
                        myCheckerboard.CellCtrller.BlinkCell(pair.StartCell.LinePoint);
                        myCheckerboard.CellCtrller.BlinkCell(pair.EndCell.LinePoint);
                        myCheckerboard.PlayerConnectEffect(vector3s, true, 0.5f);
                    }
                }
                finally
                {
                    ListPool<LineCellPair>.Instance.Return(lineCellPair);
                    ListPool<LinePoint>.Instance.Return(linePoints);
                }

                break;
            // 结算中状态
            case 5:
                _updateCountdown = true;
                break;
            // 一局结束, 复活弹框
            case 6:
                UIViewManager.ShowView("UIPVEBuyRebornDialogView");
                break;
            // 复活状态
            case 8:
                // After a revive, the star bar is rebuilt from the map, as on open and on ready.
                starsGraduation.Reset(controller.Map);
                break;
            // 结算完成状态
            case 9:
                UISound.GetInstance().PlayOneShot(endSound);
                break;
        }
    }

    /// <summary>
    /// 引爆炸弹回包
    /// </summary>
    private void FightCtrller_OnUseBombRsp(IFightController controller, int errorCode, long cellId, List<long> cellsId)
    {
        // Every response's code goes to the hint helper; effects and sound play only on code 0.
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == 0)
        {
            foreach (var id in cellsId)
            {
                var cell = MyCheckerboard.LineGrid.GetCell(id);
                if (cell == null)
                {
                    return;
                }
                // Each exploded cell's grid point is turned into a board position for its own
                // effect.
                var pos = MyCheckerboard.CellCtrller.GetCellPosition(cell.LinePoint);
                MyCheckerboard.PlayBombEffect(pos);
            }
            
            UISound.GetInstance().PlayOneShot(_useBombSuccessAudio);
        }
    }

    /// <summary>
    /// 获取引爆道具
    /// </summary>
    private void FightCtrller_OnNotifyGetScoreBomb(IFightController controller, LinePoint pos)
    {
        // The flying hint appears only while the bomb is not yet usable; the pooled hint is
        // created without a parent, so it is moved under the board with unit scale before it
        // animates toward the cell.
        if (controller.MyContext is PVEFightContext pveContext && !pveContext.CanUseBomb)
        {
            var go = _pveBombGettingProgress.GetGetScoreBombHint();
            var endPos = MyCheckerboard.CellCtrller.GetCellPosition(pos);
            var bombGettind = go.GetComponent<PveGetScoreBombEffect>();
            
            go.transform.SetParent(MyCheckerboard.transform);
            go.transform.localScale = Vector3.one;
            bombGettind.Show(endPos);
        }
    }

    /// <summary>
    /// 时间更新
    /// </summary>
    private void FightCtrller_OnNotifyStateDurationChanged(IFightController controller, long remainingTime)
    {
        // 排行榜号要刷新
        starsGraduation.Reset(controller.Map);
        
        // 剩余时间需要单独刷新
        starsGraduation.UpdateRemainTime(remainingTime);
    }

    /// <summary>
    /// 退出副本
    /// </summary>
    public void OnClickQuitFight()
    {
        // Quit is sent only after the player confirms; its error code goes to the hint helper.
        ConfirmDialogView.Confirm(Language.QuitPVEFightHint, ok =>
        {
            if (ok)
            {
                HintUtility.ShowHintAtErrorCode(FightManager.Instance.Controller.Quit());
            }
        });
    }
    
    /// <summary>
    /// 更新倒计时
    /// </summary>
    private void Update()
    {
        // Runs every frame and returns early while there is no fight controller.
        var fightController = FightManager.Instance.Controller;
        if (fightController == null)
        {
            return;
        }

        if (_updateCountdown)
        {
            var leftTime = fightController.RemainingTime;
            // Remaining time is divided by 1000 and rounded, and the stars bar is updated only
            // when that whole second changes: 12400 and 11600 both give 12, so only the first of
            // them refreshes, and 11400 gives 11 and refreshes again.
            var nextCountdownSec = Mathf.RoundToInt(leftTime / 1000f);
            if (nextCountdownSec != _countdownSecond)
            {
                _countdownSecond = nextCountdownSec;
                starsGraduation.UpdateRemainTime(leftTime);
            }
        }
    }

    /// <summary>
    /// 点击炸弹
    /// </summary>
    private void OnClickCellItem(CellItem cellItem)
    {
        // 传递给操作面板和炸弹部分
        skillOperationPnl.OnClickLineCell(cellItem);
        // Both panels get every cell click and each decides on its own whether to act.
        _pveBombGettingProgress.OnClickLineCell(cellItem);
    }
    
    #region 消息响应
    
    /// <summary>
    /// 订阅Ready事件
    /// </summary>
    private void OnReady(IFightController ctrller)
    {
        foreach (var (id, context) in ctrller.Contexts)
        {
            // Only the context that has a grid for its union and belongs to the local user gets
            // the board; the other contexts are skipped.
            if (ctrller.LineGrids.TryGetValue(context.Union, out var linegird) && id == PlayerManager.MyUserId)
            {
                // 初始化棋盘
                if (LiveController.Instance.ClientConfig.EnabledAdvancePresent) 
                {// 开启进房预呈现功能.
                    // With advance presentation on, the board binds to the controller's
                    // front-buffer grid instead of the context's own grid.
                    myCheckerboard.Init(context, ctrller.MyLineGridFrontBuff, true, gameType:GameType.PVE);
                }
                else
                {
                    myCheckerboard.Init(context, linegird, true, gameType:GameType.PVE);
                }
                // Removed again in DoClear.
                myCheckerboard.OnClickCellItemEvent += OnClickCellItem;
                // 保存棋盘
                CellCheckerboards.Add(context.UserId, myCheckerboard);
            }
        }
        
        // init targets
        _levelTargetsController.Init(ctrller);
        // These casts assume a PVE controller and context, which DoOpenComplete already ensured
        // before subscribing OnReady.
        _pveBombGettingProgress.Init((PVEFightController)ctrller, (PVEFightContext)ctrller.MyContext);
        InitSkills(ctrller, "Views/Fight/PVEPropsItem");

        starsGraduation.Reset(ctrller.Map);
        // Replays the current state as just entered (old and new id equal), so a state reached
        // before the board existed is still applied to the UI.
        FightCtrller_OnNotifyStateChanged(ctrller, ctrller.StateId, ctrller.StateId);
        // Pairs with LeaveFight in OnBeforeNotifyQuitFight.
        EnterFight(ctrller);

        // 中间插入鏖战播放剧情
        string storyOne = ctrller.Map.PVELevel.MiddleStoryLineName;
        // With a middle story, standby is put off until the story view closes; without one it is
        // reported at once, so either path reports standby once.
        if (!string.IsNullOrEmpty(storyOne))
        {
            Waiting.Hide();
            var view = UIViewManager.ShowView("UIStoryLineView");
            view.OnCloseComplete += OnUIStoryLineViewCloseComplete;
            view.CustomAction(storyOne);
        }
        else
        {
            ctrller.ReportStandby();
        }
    }
    
    private void OnUIStoryLineViewCloseComplete(UIBaseView view)
    {
        // Removes itself so it runs once per story view; the null-conditional skips standby if the
        // fight controller is already gone.
        view.OnCloseComplete -= OnUIStoryLineViewCloseComplete;
        FightManager.Instance.Controller?.ReportStandby();
    }

    /// <summary>
    /// 订阅使用道具回包事件
    /// </summary>
    private void OnFirePropsSkillRsp(IFightController controller, int code, BasePropsSkill skill)
    {
        HintUtility.ShowHintAtErrorCode(code);
        // The skill panel gets the same code so it can finish or undo the pending skill.
        skillOperationPnl.OnFireRsp(code, skill);
    }

    /// <summary>
    /// 订阅没有任何可以连通的方块事件
    /// </summary>
    private void OnNotifyNoAnyCellCanConnect(IFightController controller)
    {
        var map = controller.Map;
        // The props suggestion appears only on props-mode maps; elsewhere this notice is ignored.
        if (map.IsPropsMode)
        {
            HintUtility.ShowHint(Language.SuggestUseZhanDanProps);
        }
    }

    /// <summary>
    /// 订阅退出事件
    /// </summary>
    private void OnQuit(IFightController ctrller, int code)
    {
        // A successful quit only stops the countdown here; a failed one shows its error.
        if (code == 0)
        {
            _updateCountdown = false;
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    /// <summary>
    /// 订阅开始计算分数事件
    /// </summary>
    private void OnBeforeNotifyQuitFight(FightManager fightManager)
    {
        // Leaves the fight first. If the battle has not ended, the view closes and the chapter
        // music plays; if it has ended, the view is only cleared and stays open.
        LeaveFight(fightManager.Controller);
        _updateCountdown = false;
        if (!fightManager.Controller.MyContext.BattleEnded)
        {
            Close();
            GameMusic.GetInstance().Play(fightManager.Controller.Map.PVELevel.Chapter.BgmPath);
        }
        else
        {
            DoClear();
        }
    }

    /// <summary>
    /// 订阅结算消息事件
    /// </summary>
    private void OnNotifyFightSettleMsg(FightManager fightManager, NotifyPVEModeSettleMsg msg)
    {
        // Win and loss each open their own result view, and both get the level and the settle
        // message.
        if (msg.IsWin)
        {
            var view = (UIPVEPassLevelV2View)UIViewManager.ShowView("UIPVEPassLevelV2View");
            view.RefreshData(fightManager.Controller.Map.PVELevel, msg);
        }
        else
        {
            var view = (UIPVEFailToPassLevelView)UIViewManager.ShowView("UIPVEFailToPassLevelView");
            view.RefreshData(fightManager.Controller.Map.PVELevel, msg);
        }
    }

    #endregion

    #region 私有变量
    
    /// <summary>
    /// Last whole second pushed to the stars bar; -1 means none yet.
    /// </summary>
    private int _countdownSecond = -1;
    /// <summary>
    /// Gates the per-frame timer refresh; set in states 2 and 5 and cleared on every other state,
    /// on quit and before leaving.
    /// </summary>
    private bool _updateCountdown = false;
    /// <summary>
    /// Set once play starts, so that OnChangedToTop knows to restart the guide steps.
    /// </summary>
    private bool _reportGuideStep = false;
    
    #endregion

    public void OnClickSetting()
    {
        UIViewManager.ShowView(UIMiniSettingView.VIEW_NAME);
    }
}
