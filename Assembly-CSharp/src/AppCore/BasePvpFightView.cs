/*
 * Drives the shared screen for a multiplayer line-connecting fight: it builds the local player's
 * board, skill panel, player statuses and chat once the fight controller reports ready, and keeps
 * an end-of-battle countdown in step with the controller's state. Opening takes two steps:
 * DoOpenStart resets widgets and creates the tick timer, and DoOpenComplete hooks the controller's
 * events and calls ReportReady, whose OnReady callback does the main setup and answers with
 * ReportStandby. DoClear removes every subscription made in this class, and the quit notice calls
 * it directly. Subclasses supply the quit button action, the quit notice handling and the
 * long-press options.
 */
namespace AppCore
{
    using AppCore.Common;
    using AppCore.Controllers;
    using AppCore.Utility;
    using UnityEngine.UI;
    using global::Common;
    using AppCore.PropsSkills;
    using Language = global::Language;
    using DG.Tweening;
    using Models;
    using System;
    using Models.Interface;
    using UnityEngine;
    
    public abstract class BasePvpFightView : BaseLineFightView
    {
        private delegate void ShowFightResultContext();

        [SerializeField]
        private Text _mapName;

        /// <summary>
        /// At or below this many displayed seconds, each newly shown second shakes the countdown
        /// text and plays finalCountdownWarnSound.
        /// </summary>
        [SerializeField]
        private int finalCountdownWarnSecond;
        [SerializeField]
        private string finalCountdownWarnSound;

        [SerializeField]
        private Text endCountdownText;

        [SerializeField]
        private EffectSound _effectSoundPlayer;

        [SerializeField]
        private PlayerScoreDivisionInfo scoreDivisionInfo;
        
        [SerializeField]
        private CellCheckerboard myCheckerboard;
        [SerializeField]
        private OthersCellCheckerboard[] othersCheckerboard;

        [SerializeField]
        private FightChatPnl fightChatPnl;
        
        [SerializeField]
        private CanvasGroup grayMask;

        [SerializeField]
        private Text spentTime;

        [SerializeField]
        private ClearCompletionProgress _clearCompletionProgress;
        
        [SerializeField]
        private PlayerStatusManager _playerStatusManager;
        
        /// <summary>
        /// Ticks during the two battling phases to redraw the end countdown; created in DoOpenStart
        /// and destroyed in DoClear.
        /// </summary>
        private ITimer _countDownTimer;
        /// <summary>
        /// Last whole-second value drawn in endCountdownText; zero forces the next tick to redraw
        /// unless the time also rounds to zero.
        /// </summary>
        private int _remainSeconds;

        public override CellCheckerboard MyCheckerboard => this.myCheckerboard;

        protected override void DoOpenStart()
        {
            base.DoOpenStart();
            // Cleared so the first tick after opening redraws the countdown.
            _remainSeconds = 0;

            _countDownTimer = TimerFactory.Instance.Create(TimerType.Unity);
            _countDownTimer.Interval = 100;// 0.1秒
            _countDownTimer.OnTick += OnCountdownTimerTick;
            this.grayMask.gameObject.SetActive(false);

            // The opponents' boards only get UnInit in this class, here and in DoClear; only the
            // local board is initialized later in OnReady.
            foreach (var item in this.othersCheckerboard)
            {
                item.UnInit();
            }

            var fightManager = Singleton<FightManager>.Instance;
            fightManager.OnBeforeNotifyQuitFight += OnBeforeNotifyQuitFight;
            
            var ctrller = Singleton<FightManager>.Instance.Controller;
            // The score and division panel is filled only when a controller already exists at open
            // time.
            if (ctrller != null)
            {
                this.scoreDivisionInfo.SetData(ctrller.Map.GameMode, Singleton<PlayerManager>.Instance.MyPlayer);
            }
            _clearCompletionProgress.ResetState();
            this._mapName.text = string.Empty;
        }

        protected override void DoOpenComplete()
        {
            base.DoOpenComplete();

            var fightCtrller = Singleton<FightManager>.Instance.Controller;
            if (fightCtrller != null)
            {
                if (fightCtrller is IPVPFightController pvpController)
                {
                    pvpController.OnSystemChongLieGrid += OnSystemChongLieGrid;
                }
                fightCtrller.OnReady += OnReady;
                fightCtrller.OnQuit += OnQuit;
                fightCtrller.OnFirePropsSkillRsp += OnFirePropsSkillRsp;
                fightCtrller.OnNotifyNoAnyCellCanConnect += OnNotifyNoAnyCellCanConnect;
                fightCtrller.OnNotifyStateChanged += this.FightCtrller_OnNotifyStateChanged;

                // Handlers are attached before ReportReady so an OnReady raised in response is not
                // missed; the returned error code is shown as a hint.
                var errorCode = fightCtrller.ReportReady();
                HintUtility.ShowHintAtErrorCode(errorCode);

                GameMusic.GetInstance().Play(fightCtrller.Map.Bgm);
            }
        }

        /// <summary>
        /// Teardown in reverse of opening: timer, quit notice, skills, player statuses, chat,
        /// controller events and boards, then the shared board map is emptied before handing over
        /// to the base class.
        /// </summary>
        protected override void DoClear()
        {
            _countDownTimer.OnTick -= OnCountdownTimerTick;
            _countDownTimer.Destroy();

            var fightManager = Singleton<FightManager>.Instance;
            fightManager.OnBeforeNotifyQuitFight -= OnBeforeNotifyQuitFight;

            UnInitSkills();

            _playerStatusManager.UnInit();
            _playerStatusManager.OnOtherPlayerClickEvent -= this.SelectOtherPlayer;

            var fightCtrller = Singleton<FightManager>.Instance.Controller;
            // Chat is released even when the controller is null; the null is passed on to the
            // panel.
            this.fightChatPnl.UnInit(fightCtrller);
            if (fightCtrller != null)
            {
                if (fightCtrller is IPVPFightController pvpController)
                {
                    pvpController.OnSystemChongLieGrid -= OnSystemChongLieGrid;
                }
                fightCtrller.OnReady -= OnReady;
                fightCtrller.OnQuit -= OnQuit;
                fightCtrller.OnFirePropsSkillRsp -= OnFirePropsSkillRsp;
                fightCtrller.OnNotifyNoAnyCellCanConnect -= OnNotifyNoAnyCellCanConnect;
                fightCtrller.OnNotifyStateChanged -= this.FightCtrller_OnNotifyStateChanged;

                _clearCompletionProgress.UnInit(fightCtrller);
            }

            myCheckerboard.OnClickCellItemEvent -= OnClickCellItem;
            myCheckerboard.UnInit();

            foreach (var checkerboard in othersCheckerboard)
            {
                checkerboard.OnClickOthersCheckerboardEvent -= OnClickOthersBoard;
                checkerboard.UnInit();
            }

            this.CellCheckerboards.Clear();

            base.DoClear();
        }

        /// <summary>
        /// Looks the player up by user id in the status manager; on a miss status is set to null
        /// and false is returned.
        /// </summary>
        public override bool TrgGetPlayerStatus(int userId, out IFightPlayerStatus status)
        {
            if (_playerStatusManager.GetPlayerStatus(userId, out var s))
            {
                status = s;
                return true;
            }
            status = null;
            return false;
        }

        public void OnClickQuitFight()
        {
            DoOnClickQuiteFight();
        }

        public void OnClickHelp()
        {
            UIViewManager.ShowView(UISettingView.VIEW_NAME);
        }

        protected abstract void DoOnClickQuiteFight();
        protected abstract void DoBeforeNotifyQuitFight(IFightController fightController, bool escape);

        protected virtual void DoOnReady(IFightController fightController) { }

        /// <summary>
        /// Resyncs the HUD to a new fight state. Every call resets the shown second, hides the end
        /// countdown and stops the ready countdown, so each case only turns on what its state
        /// needs. OnReady also calls it with old and new both equal to the current state, which
        /// shows the right widgets without the transition-only actions.
        /// </summary>
        private void FightCtrller_OnNotifyStateChanged(IFightController controller,
            int oldStateId, int newStateId)
        {
            _remainSeconds = 0;

            this.endCountdownText.enabled = false;
            // The waiting indicator stays only while the fight waits for clients to report
            // standby.
            if (newStateId != PVPFightStateId.WaitClientReportStandbyState)
            {
                Waiting.Hide();
            }

            fightReadyCountdown.Stop();
            switch (newStateId)
            {
                case PVPFightStateId.ReadyBattleState:
                    {
                        fightReadyCountdown.StartCount(controller.RemainingTime);
                        break;
                    }
                case PVPFightStateId.RelaxedBattlingState:
                    {
                        this.endCountdownText.enabled = true;
                        this.endCountdownText.text = string.Empty;
                        // Turned off and on again so the countdown timer runs for the new phase
                        // whatever its previous state.
                        _countDownTimer.Active = false;
                        _countDownTimer.Active = true;

                        // FightStart fires only on the real ready-to-relaxed transition, not on
                        // the resync from OnReady.
                        if (oldStateId == PVPFightStateId.ReadyBattleState)
                        {
                            FightStart(controller);
                        }

                        break;
                    }
                case PVPFightStateId.SeriousBattlingState:
                    {
                        this.endCountdownText.enabled = true;
                        this.endCountdownText.text = string.Empty;
                        _countDownTimer.Active = false;
                        _countDownTimer.Active = true;

                        // The serious-phase hint appears only outside props mode and only when
                        // coming from the relaxed phase; it names the first player to finish when
                        // that player is a PVPFightContext, otherwise the general hint is used,
                        // both with the serious phase length in seconds.
                        if (!controller.Map.IsPropsMode
                            && oldStateId == PVPFightStateId.RelaxedBattlingState)
                        {
                            if (!(controller.FirstCompletedBattlePlayer is PVPFightContext firstCompleteBattlePlayer))
                            {
                                HintUtility.ShowHint(string.Format(Language.SeriousBattlingStateHint,
                                    controller.SeriousBattleStateDuration / 1000L));
                            }
                            else
                            {
                                HintUtility.ShowHint(string.Format(Language.FirstCompleteBattleHint1,
                                    firstCompleteBattlePlayer.Nickname, controller.SeriousBattleStateDuration / 1000L));
                            }
                        }

                        break;
                    }
                case PVPFightStateId.BattleSettleState:
                    // Settlement stops the countdown and plays the end sound once.
                    _countDownTimer.Active = false;
                    UISound.GetInstance().PlayOneShot(this.endSound);
                    break;
            }
        }

        private void OnClickOthersBoard(CellCheckerboard cellCheckerboard, IFightContext fightContext)
        {
            this.SelectOtherPlayer(fightContext);
        }
        
        private void SelectOtherPlayer(IFightContext fightContext)
        {
            var userId = fightContext.UserId;
            this.skillOperationPnl.OnClickPlayer(userId);
        }

        private void OnClickCellItem(CellItem cellItem)
        {
            this.skillOperationPnl.OnClickLineCell(cellItem);
        }
        
        /// <summary>
        /// Builds the fight HUD once the controller is ready. Only the local user's context gets a
        /// board: with EnabledAdvancePresent it uses the controller's front-buff grid, otherwise
        /// the grid found by the context's union, and if no grid matches that union the board stays
        /// uninitialized. Statuses, skills, the state resync, the subclass hook and completion
        /// progress are set up before ReportStandby, then chat and EnterFight follow.
        /// </summary>
        private void OnReady(IFightController ctrller)
        {
            this._mapName.text = ctrller.LineGridFileDefine.DisplayName;
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledAdvancePresent)
            {
                foreach (var kv in ctrller.Contexts)
                {
                    var (userId, fightContext) = kv;
                    if (userId == PlayerManager.MyUserId)
                    {
                        myCheckerboard.Init(fightContext, ctrller.MyLineGridFrontBuff, true);
                        myCheckerboard.OnClickCellItemEvent += OnClickCellItem;
                        CellCheckerboards.Add(fightContext.UserId, myCheckerboard);
                    }
                }
            }
            else
            {
                foreach (var kv in ctrller.Contexts)
                {
                    var (userId, fightContext) = kv;

                    if (ctrller.LineGrids.TryGetValue(fightContext.Union, out var lineGrid))
                    {
                        if (userId == PlayerManager.MyUserId)
                        {
                            myCheckerboard.Init(fightContext, lineGrid, true);
                            myCheckerboard.OnClickCellItemEvent += OnClickCellItem;
                            CellCheckerboards.Add(fightContext.UserId, myCheckerboard);
                        }
                    }
                }
            }

            _playerStatusManager.Init(ctrller, EffectDurationManager, ResponseHeadIconLongPress());
            _playerStatusManager.OnOtherPlayerClickEvent += this.SelectOtherPlayer;
            
            this.InitSkills(ctrller, "Views/Fight/PVPPropsItem", ResponseSkillIconLongPress());
            // Passing the current state as both old and new applies that state's widgets without
            // transition effects.
            this.FightCtrller_OnNotifyStateChanged(ctrller, ctrller.StateId, ctrller.StateId);
            this.DoOnReady(ctrller);
            _clearCompletionProgress.Init(ctrller);
            ctrller.ReportStandby();

            this.fightChatPnl.Init(ctrller);
            this.EnterFight(ctrller);
        }

        protected abstract bool ResponseHeadIconLongPress();
        protected abstract bool ResponseSkillIconLongPress();

        private void OnFirePropsSkillRsp(IFightController controller, int code, BasePropsSkill skill)
        {
            HintUtility.ShowHintAtErrorCode(code);
            skillOperationPnl.OnFireRsp(code, skill);
        }

        /// <summary>
        /// A board with no connectable cells gets the SuggestUseChongLieProps hint only in props
        /// mode; other modes stay silent.
        /// </summary>
        private void OnNotifyNoAnyCellCanConnect(IFightController controller)
        {
            if (controller.Map.IsPropsMode)
            {
                HintUtility.ShowHint(Language.SuggestUseChongLieProps);
            }
        }

        private void OnQuit(IFightController ctrller, int code)
        {
            HintUtility.ShowHintAtErrorCode(code);
        }

        /// <summary>
        /// Runs before FightManager announces leaving the fight. It leaves the fight and tears the
        /// view down first, then tells the subclass whether this was an escape, meaning the local
        /// context's battle had not ended. Only an escape switches the music back to the main theme
        /// here.
        /// </summary>
        private void OnBeforeNotifyQuitFight(FightManager fightManager)
        {
            this.LeaveFight(fightManager.Controller);

            this.DoClear();

            var escape = !fightManager.Controller.MyContext.BattleEnded;
            this.DoBeforeNotifyQuitFight(fightManager.Controller, escape);

            if (escape)
            {
                GameMusic.GetInstance().Play("Art/Music/MainBgm_loop");
            }
        }

        /// <summary>
        /// Reacts only when the affected union is the local player's. The hint rounds milliseconds
        /// to seconds with Math.Round's round-half-to-even, so 4500 ms shows 4 and 5500 ms shows 6,
        /// while the board countdown gets the exact milliseconds.
        /// </summary>
        private void OnSystemChongLieGrid(int union, double durationMs)
        {
            if (this.myCheckerboard.FightContext.Union == union)
            {
                HintUtility.ShowHint(string.Format(Language.SystemChongLieHint, Math.Round(durationMs / 1000d)));
                this.myCheckerboard.JinShouCountdown(durationMs);
            }
        }

        /// <summary>
        /// Derives the end countdown from the controller on each tick. In the relaxed phase the
        /// serious phase length is added, so the clock counts to the end of the whole battle: 30400
        /// ms left plus 60000 ms gives 90400, which rounds to 90 and shows 1:30. Text, shake and
        /// sound change only when the rounded second differs from the last one, so repeated ticks
        /// within a second do not repeat them.
        /// </summary>
        private void OnCountdownTimerTick(ITimer timer)
        {
            var fightController = Singleton<FightManager>.Instance.Controller;
            if (fightController != null)
            {
                var remainingTime = fightController.RemainingTime;
                if (fightController.StateId == PVPFightStateId.RelaxedBattlingState)
                {
                    remainingTime += fightController.SeriousBattleStateDuration;
                }
                var tempRemainSeconds = Mathf.RoundToInt(remainingTime / 1000.0f);
                if (this._remainSeconds != tempRemainSeconds)
                {
                    this._remainSeconds = tempRemainSeconds;

                    var ts = TimeSpan.FromSeconds(_remainSeconds);
                    endCountdownText.text = ts.ToString(@"m\:ss");

                    // With finalCountdownWarnSecond at 10, each redraw from 10 down to 0 shakes
                    // the text for half a second and plays the warning sound.
                    if (_remainSeconds <= finalCountdownWarnSecond)
                    {
                        this.endCountdownText.transform.DOShakePosition(0.5f, new Vector3(12,2));
                        this._effectSoundPlayer.Play(this.finalCountdownWarnSound);
                    }
                }
            }
        }

        protected void ShowFightResultEffect(bool isWinner)
        {
        }
    }
}
