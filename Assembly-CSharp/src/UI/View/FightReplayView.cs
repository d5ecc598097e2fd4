/*
 * Plays back a recorded fight on split-screen boards by reacting to records pushed from an
 * IReplayPlayer. SetPlayer must be called before the view opens, because opening subscribes to the
 * player's events and starts playback. Each OnTick record changes the cloned LineGrids, which are
 * keyed by union, the fight contexts, which are keyed by user id, and the boards that show them. A
 * PlayerEnterGame record rebuilds all three. CleanBoard returns pooled boards and skill-log items
 * and empties the collections; it runs when a stopped replay is played again and when the view
 * closes, where the player is also stopped and unsubscribed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using Models.Interface;

namespace UI.View
{
    public class FightReplayView : UIBaseView
    {
        public const string VIEW_NAME = "FightReplayView";

        [SerializeField]
        private Text playMultiple;

        [SerializeField]
        private CellCheckerboard myCheckerboard;

        [SerializeField]
        private Text myTargetPlayerNickname;

        [SerializeField]
        private ScrollRect _boardListRect;

        /// <summary>
        /// Pool resource path used to allocate one text line in the skill-fire log.
        /// </summary>
        [SerializeField]
        private string skillFireRecordItemRes;

        [SerializeField]
        private ScrollRect skillFireRecordList;

        [SerializeField]
        private Toggle playStatusBtn;

        //战斗分屏的棋盘数组
        public List<CellCheckerboard> CellCheckerboards { get; private set; }
        //战斗分屏的棋盘数组对应的棋盘数据Context数组
        public Dictionary<int, IPvpFightContext> FightContexts { get; private set; }
        //分屏棋盘数组对应的棋盘数组数据
        public Dictionary<int, LineGrid> LineGrids { get; private set; }

        /// <summary>
        /// Assigned only through SetPlayer; the open, close and button handlers all dereference it.
        /// </summary>
        private IReplayPlayer player = null;

        /// <summary>
        /// Each collection is created only if it is missing, so a repeated init keeps the existing
        /// instances.
        /// </summary>
        protected override void DoInit()
        {
            base.DoInit();
            if (CellCheckerboards == null) {
                CellCheckerboards = new List<CellCheckerboard>();
            }
            if (FightContexts == null) {
                FightContexts = new Dictionary<int, IPvpFightContext>();
            }
            if (LineGrids == null) {
                LineGrids = new Dictionary<int, LineGrid>();
            }
        }

        protected override void DoOpenComplete()
        {
            base.DoOpenComplete();

            // These subscriptions are removed in DoCloseStart, so the player stops calling into
            // this view after it closes.
            player.OnPlayMultipleChanged += OnPlayMultipleChanged;
            player.OnTick += OnTick;

            playMultiple.text = string.Format("x{0}", player.PlayMultiple);
            // The toggle is set to on without raising its value-changed event, and playback is
            // then started by calling the click handler directly.
            playStatusBtn.SetIsOnWithoutNotify(true);
            OnPlayBtnClick(true);
        }

        protected override void DoCloseStart()
        {
            player.Stop();
            CleanBoard();

            player.OnTick -= OnTick;
            player.OnPlayMultipleChanged -= OnPlayMultipleChanged;

            foreach (var item in LineGrids) {
                item.Value.Destroy();
            }
            base.DoCloseStart();
        }

        /// <summary>
        /// 设置战报播放器，初始化可参考设置
        /// </summary>
        /// <param name="replayPlayer">回放播放器</param>
        public void SetPlayer(IReplayPlayer replayPlayer)
        {
            player = replayPlayer;
        }

        public void OnClickIncSpeed()
        {
            player.IncSpeed();
        }

        public void OnClickDecSpeed()
        {
            player.DecSpeed();
        }

        public void OnPlayBtnClick(bool isOn)
        {
            if (isOn) {
                // A stopped player has already run once, so the previous run's boards, contexts,
                // grids and skill log are cleared before it plays again.
                if (player.Status == ReplayPlayerStatus.Stoped) {
                    CleanBoard();
                }
                player.Play();
            } else {
                player.Pause();
            }
        }

        private void OnPlayMultipleChanged(int playMultiple)
        {
            this.playMultiple.text = string.Format("x{0}", playMultiple);
        }

        //设置主棋盘信息
        private void SetMainBoard(IFightContext fightContext, ILineGrid lineGrid)
        {
            myCheckerboard.UnInit();
            myCheckerboard.Init(fightContext, lineGrid, false, false);
            myTargetPlayerNickname.text = ((PVPFightContext)fightContext).Nickname;
        }

        //创建棋盘信息
        private void DoPlayerEnterGame(IPvpFightContext fightContext, GameMode gameMode, LineGrid srcLineGrid)
        {
            var playerUnion = fightContext.Union;
            fightContext.ComboCount = 0;
            fightContext.MaxComboCount = 0;
            LineGrid lineGrid;
            if (!LineGrids.TryGetValue(playerUnion, out lineGrid)) {
                lineGrid = (LineGrid)srcLineGrid.Clone(UseSeedAsUniqueIdGenerator.Default);
                LineGrids.Add(playerUnion, lineGrid);
            }

            FightContexts.Add(((IClientSyncObject)fightContext).UserId, fightContext);

            var checkerboard = AddBoard();
            checkerboard.Init(gameMode, fightContext, lineGrid);
            // This subscription is removed in CleanBoard before the board returns to the pool.
            checkerboard.OnClickOthersCheckerboardEvent += OnClickOthersBoard;
            CellCheckerboards.Add(checkerboard);
            if (((IClientSyncObject)fightContext).UserId == PlayerManager.MyUserId) {
                SetMainBoard(fightContext, lineGrid);
                CellCheckerboards.Add(myCheckerboard);
            }
        }

        //处理每一帧的战报
        private void OnTick(ReplayRecord record)
        {
            // Each case updates the model grids and contexts first and then, where needed, the
            // board views. Records whose user, union or grid isn't known are skipped without
            // error.
            switch (record.RecordType) {
                case ReplayRecordType.PlayerEnterGame: //战斗信息（当前只有玩家进入游戏信息）
                    // Everything from an earlier enter-game record is discarded, and the grids are
                    // destroyed before the dictionary is emptied.
                    CellCheckerboards.Clear();
                    FightContexts.Clear();

                    foreach (var item in LineGrids) {
                        item.Value.Destroy();
                    }
                    LineGrids.Clear();
                    var mode = record.Mode;
                    // LastStand mode takes its players from a separate context list; both branches
                    // look up the source grid by the player's union.
                    if (mode == GameMode.LastStand) {
                        foreach (var lastStandModeFightContext in record.LastStandModeFightContexts) {
                            DoPlayerEnterGame(lastStandModeFightContext, mode, record.LineGrids[lastStandModeFightContext.Union]);
                        }
                    } else {
                        foreach (var fightContext in record.PVPFightContexts) {
                            DoPlayerEnterGame(fightContext, mode, record.LineGrids[fightContext.Union]);
                        }
                    }
                    break;
                case ReplayRecordType.CellDestroyed: //棋盘执法被破坏的战报
                    {
                        // Grids are searched by their Id, not by union. When the cell is missing,
                        // the break only leaves the foreach and then falls through to the case's
                        // break.
                        var recordInfo = record.GridCellDestroyedInfo;
                        foreach (var item in LineGrids) {
                            var lineGrid = item.Value;
                            if (lineGrid.Id == recordInfo.LineGridId) {
                                var lineCell = lineGrid.GetCell(recordInfo.DestroyedCellId);
                                if (null == lineCell) {
                                    break;
                                }
                                // Only the model cell is changed, by setting its HP to 0 and its
                                // state to Destroyed.
                                lineCell.HP = 0;
                                lineCell.State = Models.Interface.LineCellState.Destroyed;
                                return;
                            }
                        }
                    }
                    break;
                case ReplayRecordType.CellReborn: //棋盘重生战报
                    {
                        var recordInfo = record.GridCellReBornInfo;
                        foreach (var item in LineGrids) {
                            var lineGrid = item.Value;
                            if (lineGrid.Id == recordInfo.LineGridId) {
                                // The recorded cell carries the reborn state, and its properties
                                // are copied onto the live cell with the same Id in the matching
                                // grid.
                                var lineCell = recordInfo.LineCell;
                                var curLineCell = lineGrid.GetCell(lineCell.Id);
                                if (null == curLineCell) {
                                    break;
                                }
                                lineCell.CopyPropertiesTo(curLineCell);
                                return;
                            }
                        }
                    }
                    break;
                case ReplayRecordType.ConnectLineCell: //连线战报
                    {
                        var recordInfo = record.ConnectLineCellRecord;
                        // The operator's combo values are taken from the record as given, not
                        // counted up locally.
                        if (FightContexts.TryGetValue(recordInfo.OperatorId, out var fightContext)) {
                            fightContext.ComboCount = recordInfo.Combo;
                            fightContext.MaxComboCount = recordInfo.MaxCombo;
                        }
                        if (LineGrids.TryGetValue(recordInfo.Union, out var lineGrid)) {
                            var startCell = lineGrid.GetCell(recordInfo.StartCellId);
                            var endCell = lineGrid.GetCell(recordInfo.EndCellId);
                            lineGrid.ConnectLineCells(recordInfo.OperatorId, startCell, endCell);
                            // Every board showing this union gets the connection, which can
                            // include both a small board and the main board when the main board
                            // shows that player.
                            foreach (var checkerboard in CellCheckerboards) {
                                if (checkerboard.FightContext.Union == recordInfo.Union) {
                                    checkerboard.DoConnectLineCells(recordInfo.Union, recordInfo.OperatorId, recordInfo.Path, startCell, endCell);
                                }
                            }
                        }
                    }
                    break;
                case ReplayRecordType.FireSkill:  //技能释放战报
                    {
                        var recordInfo = record.FireSkillRecord;
                        // A log line is added only when both attacker and target are known
                        // contexts; a skill cast on oneself uses the shorter format, which omits
                        // the target's name.
                        var atkContexts = FightContexts.TryGetValue(recordInfo.Attacker, out var attacker);
                        var tarContexts = FightContexts.TryGetValue(recordInfo.Target, out var target);
                        if (atkContexts && tarContexts) {
                            string tip;
                            if (recordInfo.Attacker == recordInfo.Target) {
                                tip = string.Format(Language.FireSkillOnSelf, attacker.Nickname, recordInfo.SkillName);
                            } else {
                                tip = string.Format(Language.FireSkillOnOthers, attacker.Nickname, target.Nickname, recordInfo.SkillName);
                            }
                            var rc = GameObjectPool.Allocate(skillFireRecordItemRes, null);
                            rc.transform.SetParent(skillFireRecordList.content);
                            rc.transform.localScale = Vector3.one;
                            rc.transform.localPosition = Vector3.zero;
                            rc.GetComponent<Text>().text = tip;
                            // The new item's layout is rebuilt before the content's, so the
                            // content size includes the new line. Setting the normalized position
                            // to 0 then scrolls the log to its bottom, where the newest entry
                            // sits.
                            LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)rc.GetComponent<RectTransform>());
                            LayoutRebuilder.ForceRebuildLayoutImmediate(skillFireRecordList.content);
                            skillFireRecordList.verticalNormalizedPosition = 0;
                            return;
                        }
                    }
                    break;
                case ReplayRecordType.FireSkillZhaDan:  //技能释放战报
                    {
                        var recordInfo = record.FireSkillZhaDanRecord;
                        // The model change uses the target user's context and its union's grid,
                        // while the board update below matches boards by the record's Union.
                        var userId = recordInfo.TargetUserId;
                        if (FightContexts.TryGetValue(userId, out var fightContext)) {
                            if (LineGrids.TryGetValue(fightContext.Union, out var lineGrid)) {
                                var startCell = lineGrid.GetCell(recordInfo.StartPoint);
                                var endCell = lineGrid.GetCell(recordInfo.EndPoint);
                                lineGrid.ConnectLineCells(recordInfo.OperatorId, startCell, endCell);
                                fightContext.ComboCount = recordInfo.Combo;
                                fightContext.MaxComboCount = recordInfo.MaxCombo;
                            }
                        }

                        foreach (var checkerboard in CellCheckerboards) {
                            if (checkerboard.FightContext.Union == recordInfo.Union) {
                                checkerboard.CellCtrller.SetCellNull(recordInfo.StartPoint);
                                // The end cell's UI item is fetched before its slot is cleared, so
                                // its cell Id is still available for the combo and valid-cell
                                // update. The first argument is true only on the target user's
                                // board.
                                var cellItem = checkerboard.CellCtrller.GetCellItemUI(recordInfo.EndPoint);
                                checkerboard.CellCtrller.SetCellNull(recordInfo.EndPoint);
                                checkerboard.UpdateComboInfoAndTotalValidCellsCount(userId == ((IClientSyncObject)checkerboard.FightContext).UserId, cellItem.CellData.Id);
                            }
                        }
                    }
                    break;
                case ReplayRecordType.GridCellPosChanged: //位置交换战报
                    {
                        var recordInfo = record.GridCellPosChangedInfo;
                        if (LineGrids.TryGetValue(recordInfo.Union, out var lineGrid)) {
                            // A non-empty batch list takes priority; otherwise the single exchange
                            // in ExchangeInfo is applied.
                            if (recordInfo.ExchangesInfo != null && recordInfo.ExchangesInfo.Count > 0) {
                                lineGrid.BatchExchangePosition(recordInfo.ExchangesInfo, true);
                            } else {
                                lineGrid.ExchangePosition(recordInfo.ExchangeInfo, false);
                            }
                            return;
                        }
                    }
                    break;
                case ReplayRecordType.BattleOver: //战斗结束
                    {
                        HintUtility.ShowHint(Language.BattleReplayCompelete);
                        // The toggle is turned off without raising its event, so the play handler
                        // isn't called to pause a finished replay. Its graphic is shown so the
                        // user can play again, which then goes through the stopped-state cleanup.
                        playStatusBtn.SetIsOnWithoutNotify(false);
                        playStatusBtn.targetGraphic.gameObject.SetActive(true);
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Takes an other-player board from the pool and places it under the board list. UnInit
        /// clears any state left from the board's last use before the caller initialises it.
        /// </summary>
        private OthersCellCheckerboard AddBoard()
        {
            var item = GameObjectPool.Allocate("Views/Items/OthersCheckerboard", null);
            item.transform.SetParent(_boardListRect.content);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            OthersCellCheckerboard checkerboard = item.GetComponent<OthersCellCheckerboard>();
            checkerboard.UnInit();
            return checkerboard;
        }

        /// <summary>
        /// Unsubscribes each board before freeing it, so a pooled board can't later switch this
        /// view's main board. All three collections are emptied, but the grids themselves are not
        /// destroyed here.
        /// </summary>
        private void CleanBoard()
        {
            myCheckerboard.UnInit();
            while (_boardListRect.content.childCount > 0) {
                Component child = _boardListRect.content.GetChild(0);
                OthersCellCheckerboard checkerboard = child.GetComponent<OthersCellCheckerboard>();
                checkerboard.OnClickOthersCheckerboardEvent -= OnClickOthersBoard;
                checkerboard.UnInit();
                GameObjectPool.Free(child.gameObject);
            }
            CellCheckerboards.Clear();
            FightContexts.Clear();
            LineGrids.Clear();

            while (skillFireRecordList.content.childCount > 0) {
                Component child = skillFireRecordList.content.GetChild(0);
                // Detaching the item first lowers childCount, so the loop moves on to the next
                // item at index 0.
                child.transform.SetParent(null);
                GameObjectPool.Free(child.gameObject);
            }
        }

        /// <summary>
        /// Clicking a small board shows that board's player and grid on the main board.
        /// </summary>
        private void OnClickOthersBoard(CellCheckerboard checkerboard, IFightContext fightContext)
        {
            SetMainBoard(fightContext, checkerboard.LineGrid);
        }
    }
}
