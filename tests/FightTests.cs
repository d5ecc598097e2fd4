/*
 * Runs the traditional PVP fight end to end through the client, with xunit tests that act as the
 * player and as other connected players. Each test has the test server start a fight on a named
 * map, drives the fight through the views' click handlers, and calls TestHost.Pump until the
 * controller, the views or the messages the other players received show the expected result. All
 * tests share the FightManager controller and the shown views, so every fight helper first quits
 * any fight left open, and each test leaves its fight again in a finally block. The Collection
 * attribute puts the class in ClientCollection, and xunit does not run tests of one collection in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Interface;
using Models.Msgs;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The traditional PVP fight, run from its start notice.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class FightTests
    {
        /// <summary>
        /// xunit creates a new instance of the class for each test, so this initializer enters the
        /// game as a guest before every test.
        /// </summary>
        private readonly Player _me = TestHost.EnterGameAsGuest();

        /// <summary>
        /// Read from the singleton on every use; it is null while no fight runs, which is what the
        /// waits in LeaveFight and the quit tests look for.
        /// </summary>
        private static IFightController Controller => FightManager.Instance.Controller;

        /// <summary>
        /// Leaves the fight a test (or another area's test) left running, and its views.
        /// </summary>
        private static void LeaveFight()
        {
            // Only a running fight is quit; with no controller, only the views are hidden.
            if (Controller != null)
            {
                Controller.Quit();
                // Quitting is not immediate: the loop is pumped until the controller is gone, and
                // the test fails if Pump returns false.
                Assert.True(TestHost.Pump(() => Controller == null));
            }
            // Every fight, result and spectate view a test here can leave open; each is hidden
            // even if it is not shown.
            var views = new[] { LinePVPFightView.VIEW_NAME, SoloModeFightResultView.VIEW_NAME, UISpectateView.VIEW_NAME, LineLastStandFightView.VIEW_NAME };
            foreach (var name in views)
                UIViewManager.HidView(name);
            // Waits until none of the four views reports itself shown, so the next fight starts
            // without stale views that a later FindObjectOfType or ViewIsShow check could pick up.
            Assert.True(TestHost.Pump(() => !views.Any(UIViewManager.ViewIsShow)));
        }

        /// <summary>
        /// A fight of me and the other on the map, open and battling.
        /// </summary>
        private static LinePVPFightView StartFight(OtherPlayer other, string mapName = "Room1V1")
        {
            // Only used with maps that open LinePVPFightView; the last-stand maps open
            // LineLastStandFightView and go through Battle directly.
            Battle(mapName, other);
            // Unity's FindObjectOfType returns an active object of the type, or null if there is
            // none.
            return UnityEngine.Object.FindObjectOfType<LinePVPFightView>();
        }

        /// <summary>
        /// Any fight left is quit, then the server starts one of me and the others on the map, until it battles.
        /// </summary>
        private static void Battle(string mapName, params OtherPlayer[] others)
        {
            // Leaving first keeps an old controller from satisfying the wait below before the new
            // fight exists.
            LeaveFight();
            // My user id comes first, then the others in the given order: with others A and B the
            // server gets [me, A, B].
            TestHost.Server.StartFight(mapName, others.Select(o => o.UserId).Prepend(PlayerManager.MyUserId).ToArray());
            // The null-conditional read lets the wait run while no controller exists yet; it ends
            // once my context is set and the state is RelaxedBattlingState.
            Assert.True(TestHost.Pump(() => Controller?.MyContext != null && Controller.StateId == PVPFightStateId.RelaxedBattlingState));
        }

        /// <summary>
        /// The grid is cast to IEnumerable&lt;ILineCell&gt; to walk its cells; the result is a
        /// snapshot of the non-empty cells taken at each read, so it does not change as cells are
        /// later destroyed.
        /// </summary>
        private static List<ILineCell> LiveCells => ((IEnumerable<ILineCell>)Controller.MyLineGrid).Where(c => !c.IsEmpty).ToList();

        /// <summary>
        /// The view's cell controller finds the UI item by the cell's LinePoint, so the cell must
        /// belong to the grid that view draws.
        /// </summary>
        private static CellItem ItemOf(BaseLineFightView view, ILineCell cell) => view.MyCheckerboard.CellCtrller.GetCellItemUI(cell.LinePoint);

        /// <summary>
        /// Clicking the start item and then the end item is the same input a player gives; the
        /// result arrives later through the controller.
        /// </summary>
        private static void Connect(BaseLineFightView view, ILineCell start, ILineCell end)
        {
            ItemOf(view, start).OnClick();
            ItemOf(view, end).OnClick();
        }

        /// <summary>
        /// Assumes every card on my board appears in groups of at least two; only the first two
        /// cells of each group are connected.
        /// </summary>
        private static void ClearMyBoard(BaseLineFightView view)
        {
            // Groups the snapshot by CardDefineName, so each group's first two cells make one pair
            // to connect.
            foreach (var pair in LiveCells.GroupBy(c => c.CardDefineName).Select(g => g.ToList()))
            {
                Connect(view, pair[0], pair[1]);
                // Each pair must be gone before the next is clicked, so two connections never
                // overlap.
                Assert.True(TestHost.Pump(() => pair[1].IsEmpty));
            }
        }

        [Fact]
        public void AStartNoticeBuildsTheMapsControllerAndOpensTheFightView()
        {
            using var other = new OtherPlayer();
            StartFight(other);
            try
            {
                // A start notice alone, sent by the server through Battle, is expected to show the
                // fight view and create a TraditionalPVPFightController.
                Assert.True(UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME));
                Assert.IsType<TraditionalPVPFightController>(FightManager.Instance.Controller);
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void TwoCellsOfACardConnectOnTheServerAndLeaveTheBoardButOtherCardsAreRefused()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            try
            {
                var cells = LiveCells;
                // The Room1V1 board is expected to start with four live cells, two cells of each
                // of two cards.
                Assert.Equal(4, cells.Count);
                var first = cells[0];
                // Single throws unless the first cell's card has exactly one other cell; First
                // below throws if no cell of another card exists.
                var pair = cells.Single(c => c != first && c.CardDefineName == first.CardDefineName);
                var stranger = cells.First(c => c.CardDefineName != first.CardDefineName);

                int? refused = null;
                // The handler records the result code of the connection the controller reports.
                Action<IFightController, int> onConnect = (c, code) => refused = code;
                Controller.OnConnectLineCell += onConnect;
                Connect(view, first, stranger);
                Assert.True(TestHost.Pump(() => refused != null));
                // Removed right after the answer, so later connections in this test do not
                // overwrite the recorded code.
                Controller.OnConnectLineCell -= onConnect;
                // A connection between cells of different cards is expected to be refused with
                // code 15014, shown as the hint ErrorCode.ToString gives for it.
                Assert.Equal(15014, refused);
                Assert.Equal(ErrorCode.ToString(15014), TestHost.Hint);
                // A refused connection removes nothing: the first cell's item stays active.
                Assert.True(ItemOf(view, first).gameObject.activeSelf);

                Connect(view, first, pair);
                // Both items of a matching pair are hidden once the server confirms, and the grid
                // counts two destroyed cells.
                Assert.True(TestHost.Pump(() => !ItemOf(view, first).gameObject.activeSelf && !ItemOf(view, pair).gameObject.activeSelf));
                Assert.Equal(2, Controller.MyLineGrid.DestroyedCellsCount);
                // The other player is told of my connection: his notice names my user id as the
                // operator.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyConnectLineCellMsg>().Any(m => m.OperatorId == Controller.MyContext.UserId)));
            }
            finally
            {
                LeaveFight();
            }
        }

        private static T ShownView<T>(string name) where T : UIBaseView
        {
            // Waits for the named view to show, then returns the first object of type T found,
            // which fails the caller later if the type does not match the name.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(name)));
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        private static int RecordRows(SoloModeFightResultView view)
        {
            // Reads the private playerRecordsRoot field by reflection; if the field does not
            // exist, GetField returns null and GetValue throws.
            var root = (Transform)typeof(SoloModeFightResultView).GetField("playerRecordsRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            // Without includeInactive, Unity's GetComponentsInChildren counts only active rows.
            return root.GetComponentsInChildren<SoloModeFightRecordItem>().Length;
        }

        [Fact]
        public void ClearingTheBoardWinsTheFightAndItsResultsShowUntilClosed()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            try
            {
                ClearMyBoard(view);
                var result = ShownView<SoloModeFightResultView>(SoloModeFightResultView.VIEW_NAME);
                // The result view replaces the fight view rather than opening above it.
                Assert.False(UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME));
                Assert.True(result.IsWinner);
                // One record row per fighter of the 1V1 fight.
                Assert.Equal(2, RecordRows(result));
                // The controller is still alive while the result shows; the other player's settle
                // notice names my union as winner and marks the battle ended.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyRoomModeSettleMsg>().Any(m => m.WinnerUnion == Controller.MyContext.Union && m.BattleEnded)));

                result.OnClickBackToLobby();
                // Going back to the lobby is what ends the controller and closes the result view.
                Assert.True(TestHost.Pump(() => Controller == null && !UIViewManager.ViewIsShow(SoloModeFightResultView.VIEW_NAME)));
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void AFighterWhoQuitsEscapesAndTheOtherWins()
        {
            // Two fights run one after the other; each OtherPlayer is disposed at the end of its
            // own using block before the next is created.
            using (var other = new OtherPlayer())
            {
                StartFight(other);
                try
                {
                    other.Send(new QuitFightReqMsg());
                    var result = ShownView<SoloModeFightResultView>(SoloModeFightResultView.VIEW_NAME);
                    Assert.True(result.IsWinner);
                }
                finally
                {
                    LeaveFight();
                }
            }

            using (var other = new OtherPlayer())
            {
                var view = StartFight(other);
                try
                {
                    view.OnClickQuitFight();
                    // Quitting asks for confirmation first; the confirm click on
                    // UIConfirmDialogView is what sends the quit.
                    ShownView<ConfirmDialogView>("UIConfirmDialogView").OnClickComfirm();
                    Assert.True(TestHost.Pump(() => Controller == null && !UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME)));
                    // The settle notice the other player receives marks my own result as escaped.
                    Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyRoomModeSettleMsg>().Any(m => m.Results.Single(r => r.UserId == PlayerManager.MyUserId).Escaped)));
                    // The player who quits gets no result view.
                    Assert.False(UIViewManager.ViewIsShow(SoloModeFightResultView.VIEW_NAME));
                }
                finally
                {
                    LeaveFight();
                }
            }
        }

        [Fact]
        public void BackInTheGameAfterADroppedConnectionThePlayerReturnsToHisFight()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            try
            {
                var cells = LiveCells;
                var pair = cells.Where(c => c.CardDefineName == cells[0].CardDefineName).ToList();
                Connect(view, pair[0], pair[1]);
                // One pair is removed before the drop, so there is progress for the restored fight
                // to keep.
                Assert.True(TestHost.Pump(() => pair[1].IsEmpty));

                // Dropping the connection ends the client's controller, as the next wait checks.
                Singleton<NetClientServiceManager>.Instance.Disconnect();
                Assert.True(TestHost.Pump(() => Controller == null));
                // The rejoin is waited for with an explicit second argument to Pump; it ends once
                // the controller has my context again and the fight view is back.
                Assert.True(TestHost.Pump(() => Controller?.MyContext != null && UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME), 20000));
                // The view is looked up again, since the reference taken before the drop may not
                // be the view now shown.
                view = UnityEngine.Object.FindObjectOfType<LinePVPFightView>();
                Assert.Equal(2, Controller.MyLineGrid.DestroyedCellsCount);
                // The four-cell board minus the connected pair leaves exactly two active items in
                // the restored view.
                Assert.Equal(2, view.MyCheckerboard.CellCtrller.Items.Count(i => i.gameObject.activeSelf));
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void TheRankButtonMatchesOnTheLastStandMap()
        {
            // ShowView's result is cast to the chooser view so its rank and quick buttons can be
            // clicked.
            var choose = (UIChooseFightModeView)UIViewManager.ShowView(UIChooseFightModeView.VIEW_NAME);
            var match = FightMatchManager.Instance;
            try
            {
                choose.OnClickRank();
                // A non-null Round shows that matching has started.
                Assert.True(TestHost.Pump(() => match.Round != null));
                Assert.Equal("LastStand1", match.Round.MapName);
                // StopMatch is expected to return 0, and the round then clears on a later frame.
                Assert.Equal(0, match.StopMatch());
                Assert.True(TestHost.Pump(() => match.Round == null));
            }
            finally
            {
                // The chooser is closed whether or not the asserts pass.
                choose.Close();
            }
        }

        [Fact]
        public void AFunQuickMatchOfTwoPlayersEndsInAFightOnFunSolo()
        {
            // This test does not go through Battle, so an earlier fight is left here before
            // matching starts.
            LeaveFight();
            var choose = (UIChooseFightModeView)UIViewManager.ShowView(UIChooseFightModeView.VIEW_NAME);
            using var other = new OtherPlayer();
            try
            {
                choose.OnClickQuick();
                Assert.True(TestHost.Pump(() => FightMatchManager.Instance.Round != null));
                // The other player joins the quick match with his own request for FunSolo; the two
                // requests together are expected to start the fight.
                other.Send(new StartFightQuickMatchReqMsg { MapName = "FunSolo" });
                Assert.True(TestHost.Pump(() => Controller?.MyContext != null && UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME)));
                Assert.Equal("FunSolo", Controller.Map.Name);
                // The round is cleared once the match has become a fight.
                Assert.Null(FightMatchManager.Instance.Round);
                Assert.Equal("FunSolo", other.Got<NotifyStartFightMsg>().MapName);
            }
            finally
            {
                // The chooser is closed before the fight is left, both even after a failed assert.
                choose.Close();
                LeaveFight();
            }
        }

        [Fact]
        public void ABombFiredFromTheSkillsPanelDestroysAPairOnceAndNotTwiceAndTheCompassShowsAPair()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            try
            {
                // Single throws unless my skills hold exactly one ZhaDanSkill.
                var skill = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.ZhaDanSkill>().Single();
                // The panel is read from a private field of BaseLineFightView and cast to
                // PVPPropsOperationPnl; PanelOf below reads the same field as its base type.
                var panel = (PVPPropsOperationPnl)typeof(BaseLineFightView).GetField("skillOperationPnl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                var button = panel.GetComponentsInChildren<BasePropsItem>().Single(i => i.Skill == skill);
                var answers = new List<int>();
                // Every response code is collected in order, so the first and second fire can be
                // checked separately.
                Action<IFightController, int, AppCore.PropsSkills.BasePropsSkill> onFire = (c, code, s) => answers.Add(code);
                Controller.OnFirePropsSkillRsp += onFire;

                button.OnClick();
                // One click fires without a target: one answer, two destroyed cells and a fired
                // count of one.
                Assert.True(TestHost.Pump(() => answers.Count == 1 && Controller.MyLineGrid.DestroyedCellsCount == 2 && skill.SkillData.FiredCount == 1));
                Assert.Equal(0, answers[0]);
                // The other player's notice names this skill and the two cells it destroyed.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyFireSkillToCellsMsg>().Any(m => m.SkillEntityId == skill.Id && m.Cells.Count == 2)));

                // A second click on the same button gets an answer but destroys nothing.
                button.OnClick();
                Assert.True(TestHost.Pump(() => answers.Count == 2));
                Controller.OnFirePropsSkillRsp -= onFire;
                // The second fire is expected to be refused with code 1108, which also shows as
                // the hint.
                Assert.Equal(1108, answers[1]);
                Assert.Equal(ErrorCode.ToString(1108), TestHost.Hint);
                Assert.Equal(2, Controller.MyLineGrid.DestroyedCellsCount);

                // The compass shows a pair that links.
                var compass = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.LuoPanSkill>().Single();
                // The LuoPanSkill fires on its button click alone; its Corners list is expected to
                // hold at least two entries.
                panel.GetComponentsInChildren<BasePropsItem>().Single(i => i.Skill == compass).OnClick();
                Assert.True(TestHost.Pump(() => compass.Corners.Count >= 2));
                Assert.Equal(1, compass.SkillData.FiredCount);
                // So does the compass needle, the pair staying on the board; the reshuffle reshuffles it.
                var needle = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.ZhiNanZhenSkill>().Single();
                ButtonOf(view, needle).OnClick();
                // The ZhiNanZhenSkill fires the same way; the destroyed count still at two shows
                // it removed no cells.
                Assert.True(TestHost.Pump(() => needle.Corners.Count >= 2 && needle.SkillData.FiredCount == 1));
                Assert.Equal(2, Controller.MyLineGrid.DestroyedCellsCount);
                ButtonOf(view, Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.ChongLieSkill>().Single()).OnClick();
                // The ChongLieSkill's effect is checked only through the other player's notice
                // naming my grid's id.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyGridBatchCellPosExchangeMsg>().Any(m => m.LineGridId == Controller.MyLineGrid.Id)));
            }
            finally
            {
                LeaveFight();
            }
        }

        /// <summary>
        /// Reads the private skillOperationPnl field of BaseLineFightView, so it works for any view
        /// derived from it.
        /// </summary>
        private static BasePropsOperationPnl PanelOf(BaseLineFightView view) =>
            (BasePropsOperationPnl)typeof(BaseLineFightView).GetField("skillOperationPnl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);

        /// <summary>
        /// Single throws unless exactly one item in the panel holds the given skill.
        /// </summary>
        private static BasePropsItem ButtonOf(BaseLineFightView view, AppCore.PropsSkills.BasePropsSkill skill) =>
            PanelOf(view).GetComponentsInChildren<BasePropsItem>().Single(i => i.Skill == skill);

        [Fact]
        public void AHammerFiredAtACellDestroysItAndItsPartnerAndACannonAtTheEmptiedCellIsRefused()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            var answers = new List<int>();
            Action<IFightController, int, AppCore.PropsSkills.BasePropsSkill> onFire = (c, code, s) => answers.Add(code);
            // Subscribed before the try, so the finally block can always remove it.
            Controller.OnFirePropsSkillRsp += onFire;
            try
            {
                var hammer = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.ChuiZiSkill>().Single();
                var target = LiveCells[0];
                ButtonOf(view, hammer).OnClick();
                // This skill takes a target: its button is clicked first, then the target cell's
                // item.
                ItemOf(view, target).OnClick();
                // The target and its partner are destroyed together, giving two destroyed cells
                // from one fire.
                Assert.True(TestHost.Pump(() => answers.Count == 1 && target.IsEmpty && Controller.MyLineGrid.DestroyedCellsCount == 2 && hammer.SkillData.FiredCount == 1));
                Assert.Equal(0, answers[0]);
                // The other player's notice names the target cell and lists two destroyed cells,
                // one of them the target.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyFireSkillToCellMsg>()
                    .Any(m => m.SkillEntityId == hammer.Id && m.CellId == target.Id && m.Cells.Count == 2 && m.Cells.Contains(target.Id))));

                var cannon = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.ShiZiPaoSkill>().Single();
                ButtonOf(view, cannon).OnClick();
                // The ShiZiPaoSkill is aimed at the cell the previous fire already emptied.
                ItemOf(view, target).OnClick();
                Assert.True(TestHost.Pump(() => answers.Count == 2));
                // That fire is refused with code 15013, which shows as the hint.
                Assert.Equal(15013, answers[1]);
                Assert.Equal(ErrorCode.ToString(15013), TestHost.Hint);
                // A refused fire does not count: the fired count stays 0 and no further cells are
                // destroyed.
                Assert.Equal(0, cannon.SkillData.FiredCount);
                Assert.Equal(2, Controller.MyLineGrid.DestroyedCellsCount);
            }
            finally
            {
                Controller.OnFirePropsSkillRsp -= onFire;
                LeaveFight();
            }
        }

        [Fact]
        public void AFreezeFiredAtTheOtherPlayerShowsHisStatusForItsDurationAndHeIsTold()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            var statuses = new List<(int UserId, SkillsEffects.EffectDuration.ISkillEffectDuration Duration)>();
            // Records each status the view's duration manager adds, with the user id it belongs
            // to.
            Action<SkillsEffects.EffectDuration.EffectDurationManager, int, SkillsEffects.EffectDuration.ISkillEffectDuration> onStatus = (m, userId, d) => statuses.Add((userId, d));
            view.EffectDurationManager.OnAddSkillEffectDuration += onStatus;
            try
            {
                var freeze = Controller.MyPropsSkills.Values.OfType<AppCore.PropsSkills.DongJieSkill>().Single();
                ButtonOf(view, freeze).OnClick();
                // This skill targets a player: after its button, the other player is picked
                // through the panel.
                PanelOf(view).OnClickPlayer(other.UserId);
                Assert.True(TestHost.Pump(() => statuses.Count == 1 && freeze.SkillData.FiredCount == 1));
                Assert.Equal(other.UserId, statuses[0].UserId);
                // xunit's InRange is inclusive, so the remaining duration must lie from 1 up to
                // the skill's defined Duration.
                Assert.InRange(statuses[0].Duration.GetDuration(), 1, freeze.Define.Duration);
                // The other player's notice names this skill and him as target.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyFireSkillToPlayerMsg>().Any(m => m.SkillEntityId == freeze.Id && m.TargetUserId == other.UserId)));
            }
            finally
            {
                view.EffectDurationManager.OnAddSkillEffectDuration -= onStatus;
                LeaveFight();
            }
        }

        [Fact]
        public void ABoardLeftWithNoLinkingPairIsReportedAndReshuffledWhileItWaits()
        {
            using var other = new OtherPlayer();
            // RoomStones is the map this test uses for a board left with no linking pair.
            var view = StartFight(other, "RoomStones");
            try
            {
                var grid = Controller.MyLineGrid;
                // Connects the cells the grid returns for (0, 0) and (0, 1); this is expected to
                // leave the board with no linking pair.
                Connect(view, grid.GetCell(0, 0), grid.GetCell(0, 1));
                // The reshuffle locks the board; the board left without a pair suggests the reshuffle skill.
                Assert.True(TestHost.Pump(() => !view.MyCheckerboard.CellCtrller.Operable && TestHost.Hint == Language.SuggestUseChongLieProps));
                // My context's silence deadline is set into the future while the board waits.
                Assert.True(Controller.MyContext.SilenceDeadline > DateTime.Now);
                // The other player is told of the stalemate for my union.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyStalemateChongLieMsg>().Any(m => m.Union == Controller.MyContext.Union)));
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void WhoClearsHisBoardInARaceWatchesTheOtherUntilTheEnd()
        {
            using var other = new OtherPlayer();
            // RoomRace lets the fight go on after one player has cleared his board.
            var view = StartFight(other, "RoomRace");
            try
            {
                ClearMyBoard(view);
                var result = ShownView<SoloModeFightResultView>(SoloModeFightResultView.VIEW_NAME);
                Assert.True(result.IsWinner);
                Assert.False(Controller.MyContext.BattleEnded);

                result.OnClickSpectate();
                var spectate = ShownView<UISpectateView>(UISpectateView.VIEW_NAME);
                // The spectate board follows the other player's fight context.
                Assert.Equal(other.UserId, spectate.MyCheckerboard.FightContext.UserId);
                // The other player reports ready and waits for the restore data, which carries his
                // own grid and cell ids.
                other.Send(new ReportReadyMsg());
                Assert.True(TestHost.Pump(() => other.Received.OfType<PVPRestoreSyncDataMsg>().Any()));
                var data = other.Received.OfType<PVPRestoreSyncDataMsg>().First().Data;
                // The grids in the restore data are indexed by union, so his grid is found through
                // the union of his context.
                var hisGrid = data.LineGrids[data.Contexts.Single(c => c.UserId == other.UserId).Union];
                foreach (var pair in ((IEnumerable<ILineCell>)hisGrid).GroupBy(c => c.CardDefineName).Select(g => g.ToList()))
                    other.Send(new ConnectLineCellReqMsg { StartCellId = pair[0].Id, EndCellId = pair[1].Id });
                // Once his board is cleared the battle ends, and the spectate board shows no
                // active item.
                Assert.True(TestHost.Pump(() => Controller.MyContext.BattleEnded && spectate.MyCheckerboard.CellCtrller.Items.All(i => !i.gameObject.activeSelf)));

                // Quitting the spectate view without a hint ends the controller as well.
                spectate.OnClickQuitFightWithoutHint();
                Assert.True(TestHost.Pump(() => Controller == null && !UIViewManager.ViewIsShow(UISpectateView.VIEW_NAME)));
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void AFinishedFightIsReplayedFromItsResultsFasterSlowerPausedAndToItsEnd()
        {
            using var other = new OtherPlayer();
            var view = StartFight(other);
            try
            {
                ClearMyBoard(view);
                var result = ShownView<SoloModeFightResultView>(SoloModeFightResultView.VIEW_NAME);
                result.OnClickCheckVideo();
                var replay = ShownView<UI.View.FightReplayView>(UI.View.FightReplayView.VIEW_NAME);
                // The speed label is a private Text field, read by reflection.
                var speed = (Text)typeof(UI.View.FightReplayView).GetField("playMultiple", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(replay);
                Assert.True(TestHost.Pump(() => speed.text == "x1"));
                replay.OnClickIncSpeed();
                // One increment from x1 reads x2.
                Assert.Equal("x2", speed.text);
                replay.OnClickDecSpeed();
                replay.OnClickDecSpeed();
                // Two decrements from x2 are expected to end at x1, not below it.
                Assert.Equal("x1", speed.text);

                // The replay is expected to hold two fight contexts, one for each player of the
                // fight.
                Assert.True(TestHost.Pump(() => replay.FightContexts.Count == 2));
                replay.OnPlayBtnClick(false);
                // The play button is clicked with false and then with true before the replay is
                // awaited.
                replay.OnPlayBtnClick(true);
                // The end of the replay is shown through the hint.
                Assert.True(TestHost.Pump(() => TestHost.Hint == Language.BattleReplayCompelete));
                var myBoards = replay.CellCheckerboards.Where(b => b.FightContext.UserId == PlayerManager.MyUserId).ToList();
                // Two of the replay's boards belong to my user id, and neither shows any active
                // item at the end.
                Assert.Equal(2, myBoards.Count);
                Assert.All(myBoards, b => Assert.DoesNotContain(b.CellCtrller.Items, i => i.gameObject.activeSelf));
                replay.Close();
            }
            finally
            {
                // Hidden again in finally, in case a failed assert leaves the replay view open.
                UIViewManager.HidView(UI.View.FightReplayView.VIEW_NAME);
                LeaveFight();
            }
        }

        [Fact]
        public void AReplayDeliversAllRecordsThatAreDueInOneTick()
        {
            // Sixty records of one moment: delivered one a tick, they would take six seconds.
            var records = Enumerable.Repeat(new ReplayRecord(), 60).ToList();
            // Counts the records passed to OnTick.
            var played = 0;
            // The player is created with 1 and the sixty records and is disposed at the end of the
            // test.
            using var player = new FightReplayPlayer(1, records);
            player.OnTick += record => played++;
            player.Play();
            // All sixty must arrive within the explicit wait given to Pump.
            Assert.True(TestHost.Pump(() => played == 60, 2000));
        }

        [Fact]
        public void WhoClearsHisBoardFirstInARankedFightWinsItsDivisionExp()
        {
            using var other = new OtherPlayer();
            // Competition1 is a ranked map: the result view is expected to report competition
            // mode.
            var view = StartFight(other, "Competition1");
            try
            {
                ClearMyBoard(view);
                var result = ShownView<SoloModeFightResultView>(SoloModeFightResultView.VIEW_NAME);
                Assert.True(result.IsCompetitionMode);
                // The ranked settle view shows in addition to the result view.
                var settle = ShownView<CompetitionModeSettleView>(CompetitionModeSettleView.VIEW_NAME);
                var exp = (Text)typeof(CompetitionModeSettleView).GetField("exp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settle);
                // The private exp text is expected to be the StarLevelExp text followed by +30.
                Assert.Equal(Language.StarLevelExp + "+30", exp.text);
                settle.Close();
            }
            finally
            {
                // Hidden in finally, so a failed assert does not leave it for the next test.
                UIViewManager.HidView(CompetitionModeSettleView.VIEW_NAME);
                LeaveFight();
            }
        }

        [Fact]
        public void ATeamClearingItsSharedBoardWinsForBothItsPlayers()
        {
            using var mate = new OtherPlayer();
            using var foe1 = new OtherPlayer();
            using var foe2 = new OtherPlayer();
            // The server gets me, my mate and the two foes in that order.
            Battle("Room2V2", mate, foe1, foe2);
            try
            {
                // My mate shares my union.
                Assert.Equal(Controller.MyContext.Union, Controller.Contexts[mate.UserId].Union);
                // Four players play on two grids, one shared by each pair of players.
                Assert.Equal(2, Controller.LineGrids.Count);
                // Clearing my board clears the board my mate shares.
                ClearMyBoard(UnityEngine.Object.FindObjectOfType<LinePVPFightView>());
                var result = ShownView<TeamModeFightResultView>(TeamModeFightResultView.VIEW_NAME);
                Assert.True(result.IsWinner);
                var winners = (Transform)typeof(TeamModeFightResultView).GetField("winnersRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result);
                // Rows are collected including inactive ones and both id lists are sorted, so row
                // order does not matter; the winners must be exactly me and my mate.
                Assert.Equal(new[] { PlayerManager.MyUserId, mate.UserId }.OrderBy(id => id), winners.GetComponentsInChildren<TeamModeFightRecordItem>(true).Select(r => r.UserId).OrderBy(id => id));
                // My mate is told our union won.
                Assert.True(TestHost.Pump(() => mate.Received.OfType<NotifyRoomModeSettleMsg>().Any(m => m.WinnerUnion == Controller.MyContext.Union)));
            }
            finally
            {
                UIViewManager.HidView(TeamModeFightResultView.VIEW_NAME);
                LeaveFight();
            }
        }

        [Fact]
        public void ALastStandFightOpensItsViewAPlayerChangesHisAttackModeAndWinsWithHisBoardCleared()
        {
            using var other = new OtherPlayer();
            Battle("LastStandSolo", other);
            try
            {
                var view = ShownView<LineLastStandFightView>(LineLastStandFightView.VIEW_NAME);
                // The attack mode panel is a private field of the last-stand view, read by
                // reflection.
                var modes = (AttackModePnl)typeof(LineLastStandFightView).GetField("_attackModePnl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                var me = (LastStandModeFightContext)Controller.MyContext;
                // A new last-stand fighter starts in Random mode.
                Assert.Equal(LastStandAttackMode.Random, me.AttackMode);
                // The panel's handler takes the mode as an int.
                modes.OnClickAttackMode((int)LastStandAttackMode.Hunt);
                Assert.True(TestHost.Pump(() => me.AttackMode == LastStandAttackMode.Hunt));
                // The other player is told of my new mode.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyLastStandAttackModeChangedMsg>().Any(m => m.UserId == me.UserId && m.AttackMode == LastStandAttackMode.Hunt)));

                ClearMyBoard(view);
                var settle = ShownView<UILastStandModeSettleView>(UILastStandModeSettleView.VIEW_NAME);
                var title = (Text)typeof(UILastStandModeSettleView).GetField("_winTitle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settle);
                // Clearing my board first ranks me first.
                Assert.Equal(string.Format(Language.YourRankIs, 1), title.text);
                // The other player's settle notice is addressed to him and marks him as not
                // winning.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyLastStandSettleMsg>().Any(m => m.UserId == other.UserId && !m.IsWin)));
                settle.Close();
            }
            finally
            {
                // Both settle views are hidden in finally, whichever of them a failed assert left
                // open.
                UIViewManager.HidView(CompetitionModeSettleView.VIEW_NAME);
                UIViewManager.HidView(UILastStandModeSettleView.VIEW_NAME);
                LeaveFight();
            }
        }

        [Fact]
        public void ALastStandHuntIsEnabledOnTimeAndAComboLaunchesAnAttackAtMyTargets()
        {
            using var other = new OtherPlayer();
            Battle("LastStandSolo", other);
            try
            {
                var view = ShownView<LineLastStandFightView>(LineLastStandFightView.VIEW_NAME);
                var lastStand = (LastStandFightController)Controller;
                var me = (LastStandModeFightContext)Controller.MyContext;
                // In a two-player last stand my only attack target is the other player's union.
                Assert.Equal(new[] { Controller.Contexts[other.UserId].Union }, me.AttackTargetsUnion);
                // The server's fight clock for me is moved on by the map's EnableHuntTimeSeconds,
                // so hunt becomes due without waiting.
                TestHost.Server.AdvanceFightClock(me.UserId, TimeSpan.FromSeconds(Controller.Map.EnableHuntTimeSeconds));
                Assert.True(TestHost.Pump(() => me.HuntEnabled && other.Received.OfType<NotifyEnableHuntMsg>().Any()));

                List<int> attacked = null;
                // Only an attack launched by me is recorded; attacks by others leave the value as
                // it was.
                Action<LastStandFightController, int, List<int>> onAttack = (c, attacker, targets) => attacked = attacker == me.UserId ? targets : attacked;
                lastStand.OnNotifyLastStandLaunchAttack += onAttack;
                // The first card's first two cells are connected.
                var pair = LiveCells.GroupBy(c => c.CardDefineName).First().ToList();
                Connect(view, pair[0], pair[1]);
                Assert.True(TestHost.Pump(() => attacked != null));
                lastStand.OnNotifyLastStandLaunchAttack -= onAttack;
                Assert.Equal(me.AttackTargetsUnion, attacked);
                // My board has lost the pair, so it is the least in danger.
                Assert.Same(me, lastStand.DangerDegreeList.Last().FightContext);
                // The list is ordered from most to least danger: its first entry has a higher
                // degree than the last.
                Assert.True(lastStand.DangerDegreeList[0].DangerDegree > lastStand.DangerDegreeList.Last().DangerDegree);
                // The other player's notice names me as attacker and the same target unions in the
                // same order.
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyLastStandLaunchAttackMsg>().Any(m => m.UserId == me.UserId && m.AttackTargetUnions.SequenceEqual(me.AttackTargetsUnion))));
            }
            finally
            {
                LeaveFight();
            }
        }

        [Fact]
        public void ALastStandPlayerWhoLeavesIsOutAndTheFightChatSaysSo()
        {
            using var other = new OtherPlayer();
            using var leaver = new OtherPlayer();
            // Three fighters, so one can leave and the fight goes on.
            Battle("LastStandSolo", other, leaver);
            try
            {
                var gone = (LastStandModeFightContext)Controller.Contexts[leaver.UserId];
                // The chat message count before the quit, so only messages added after it are
                // checked.
                var said = Singleton<FightChatChannel>.Instance.Messages.Count;
                leaver.Send(new QuitFightReqMsg());
                Assert.True(TestHost.Pump(() => gone.Out));
                // Exactly one new chat message appears, the system message built from the leaver's
                // nickname.
                Assert.Equal(string.Format(Language.LastStandSystemChatMsg1, gone.Nickname), Singleton<FightChatChannel>.Instance.Messages.Skip(said).Single().Content);
                // Two players are still in, so my fight view stays open.
                Assert.True(UIViewManager.ViewIsShow(LineLastStandFightView.VIEW_NAME));
            }
            finally
            {
                LeaveFight();
            }
        }

        /// <summary>
        /// A fight with the other player, run with advance present on in the live config, which is turned off again after.
        /// </summary>
        private static void WithAdvancePresent(Action<LinePVPFightView> fight)
        {
            var live = Singleton<LiveController>.Instance;
            // The server's client config is changed first, then requested again; the wait ends
            // once the client sees the new value.
            TestHost.Server.ClientConfig.EnabledAdvancePresent = true;
            live.Request();
            Assert.True(TestHost.Pump(() => live.ClientConfig.EnabledAdvancePresent));
            // The other player is created only after the config is on.
            using var other = new OtherPlayer();
            try
            {
                fight(StartFight(other));
            }
            finally
            {
                LeaveFight();
                // The config is turned off again after the fight is left.
                TestHost.Server.ClientConfig.EnabledAdvancePresent = false;
                live.Request();
                // The restore wait is not asserted, so it cannot fail the test.
                TestHost.Pump(() => !live.ClientConfig.EnabledAdvancePresent);
            }
        }

        [Fact]
        public void WithAdvancePresentOnAConnectionShowsAtOnceAndTheServerConfirmsIt()
        {
            WithAdvancePresent(view =>
            {
                // With advance present on, the view draws the front buffer grid, not the
                // server-confirmed grid.
                Assert.Same(Controller.MyLineGridFrontBuff, view.MyCheckerboard.LineGrid);
                var shown = ((IEnumerable<ILineCell>)Controller.MyLineGridFrontBuff).ToList();
                // Cells of the first card shown; only the first two are connected.
                var pair = shown.Where(c => c.CardDefineName == shown[0].CardDefineName).ToList();
                Connect(view, pair[0], pair[1]);
                // No pump runs before this check: the front buffer hides the pair at once.
                Assert.False(ItemOf(view, pair[0]).gameObject.activeSelf);
                // The confirmed grid has not changed yet.
                Assert.Equal(0, Controller.MyLineGrid.DestroyedCellsCount);
                // It counts the two destroyed cells once the server confirms.
                Assert.True(TestHost.Pump(() => Controller.MyLineGrid.DestroyedCellsCount == 2));
            });
        }

        [Fact]
        public void WithAdvancePresentARefusedConnectionIsRolledBack()
        {
            WithAdvancePresent(view =>
            {
                var shown = ((IEnumerable<ILineCell>)Controller.MyLineGridFrontBuff).ToList();
                // Take(2) keeps exactly the two cells to connect.
                var pair = shown.Where(c => c.CardDefineName == shown[0].CardDefineName).Take(2).ToList();
                // The server alone takes the pair's start away: it refuses a connection the client predicts.
                TestHost.Server.ForbidCell(PlayerManager.MyUserId, pair[0].Id);
                var refused = 0;
                // Counts every answer whose code is not ErrorCode.Success.
                Controller.OnConnectLineCell += (sender, code) => refused += code != ErrorCode.Success ? 1 : 0;
                Connect(view, pair[0], pair[1]);
                // The front buffer removes both cells at once, before the server answers.
                Assert.True(pair[0].IsEmpty && pair[1].IsEmpty);
                Assert.False(ItemOf(view, pair[0]).gameObject.activeSelf);
                // The server refuses the connection once.
                Assert.True(TestHost.Pump(() => refused == 1));
                // The refused pair returns to the front buffer.
                Assert.False(pair[0].IsEmpty || pair[1].IsEmpty);
                // The returned start cell takes its HP from the confirmed grid.
                Assert.Equal(Controller.MyLineGrid.GetCell(pair[0].Id).HP, pair[0].HP);
                Assert.Equal(0, Controller.MyLineGrid.DestroyedCellsCount);
                // Both items show again after the rollback.
                Assert.True(ItemOf(view, pair[0]).gameObject.activeSelf && ItemOf(view, pair[1]).gameObject.activeSelf);
            });
        }
    }
}
