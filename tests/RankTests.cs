/*
 * Drives the client's leaderboard, growth, line-grid race and contest features against the test
 * server. It goes through their views and managers and checks the views against the managers'
 * data. Each test enters the game as a new guest. It changes server state through TestHost.Server
 * and waits with TestHost.Pump for the client to catch up. Contest tests register through
 * RegisterForContest. Dispose runs after each test and ends any contest still started, so the next
 * test can register again.
 */
using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using UI.View;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Leaderboards, growth, line-grid races and contests, run from their screens.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class RankTests : System.IDisposable
    {
        /// <summary>
        /// A test leaves no started contest behind for the next one: it is closed.
        /// </summary>
        public void Dispose()
        {
            // ContestManager is a shared singleton, so a registration outlives the test that made
            // it unless it is closed here.
            var contests = Singleton<ContestManager>.Instance;
            // Only a started contest is ended here. A ready one is left for the server to handle.
            if (contests.RegisteredContest?.State == ContestState.Started)
            {
                TestHost.Server.EndContest(contests.RegisteredContest.DefineName);
                // The wait lasts until the client has dropped its registration. Its result is not
                // asserted.
                TestHost.Pump(() => contests.RegisteredContest == null);
            }
        }

        [Fact]
        public void RankViewShowsEachLeaderboardByTypeWithMyOwnRank()
        {
            var player = TestHost.EnterGameAsGuest();
            var view = (UIRankView)UIViewManager.ShowView(UIRankView.VIEW_NAME);
            var scores = Singleton<ScoreRankManager>.Instance;
            // Opening the view requests this week's ranks, and the wait lasts until my own rank
            // arrives for this player.
            Assert.True(TestHost.Pump(() => scores.TypedMyRanks[ScoreRankType.ThisWeek].UserId == player.UserId));
            Assert.Contains(scores.TypedRanks[ScoreRankType.ThisWeek], r => r.UserId == player.UserId && r.Score == player.Score);
            Assert.True(scores.TypedMyRanks[ScoreRankType.ThisWeek].Place > 0);
            // The list holds one child item for each entry in this week's ranks.
            Assert.Equal(scores.TypedRanks[ScoreRankType.ThisWeek].Count, view.m_ScorePage.m_ScoreList.transform.childCount);
            Assert.Equal(player.NickName, view.m_ScorePage.m_MyRankScoreItem.m_labNickName.text);

            // Switching to the previous week requests it. Its list comes back empty, yet my rank
            // is still answered.
            view.m_ScorePage.OnScorePreWeekChange(true);
            Assert.True(TestHost.Pump(() => scores.TypedMyRanks[ScoreRankType.LastWeek].UserId == player.UserId));
            Assert.Empty(scores.TypedRanks[ScoreRankType.LastWeek]);
            Assert.Equal(0, view.m_ScorePage.m_ScoreList.transform.childCount);

            var divisions = Singleton<DivisionRankManager>.Instance;
            // Switching the division page to its top list requests that list, with my rank.
            view.m_DivPage.OnDivTopChange(true);
            Assert.True(TestHost.Pump(() => divisions.TypedMyRanks[DivisionRankType.Top].UserId == player.UserId));
            Assert.Contains(divisions.TypedRanks[DivisionRankType.Top], r => r.UserId == player.UserId);
            Assert.Equal(divisions.TypedRanks[DivisionRankType.Top].Count, view.m_DivPage.m_DivList.transform.childCount);

            view.m_PassPage.OnCurChange(true);
            view.m_StarPage.OnCurChange(true);
            // Both the pass and the star pages are requested, and the test waits until both my
            // ranks are answered.
            Assert.True(TestHost.Pump(() => Singleton<PassRankManager>.Instance.TypedMyRanks[PassRankType.ThisWeek].UserId == player.UserId
                && Singleton<StarRankManager>.Instance.TypedMyRanks[StarRankType.ThisWeek].UserId == player.UserId));
            // My star entry must carry the player's total PVE stars.
            Assert.Contains(Singleton<StarRankManager>.Instance.TypedRanks[StarRankType.ThisWeek], r => r.UserId == player.UserId && r.Star == player.TotalPVEStar);
            Assert.Equal(Singleton<StarRankManager>.Instance.TypedRanks[StarRankType.ThisWeek].Count, view.m_StarPage.m_List.transform.childCount);
            Assert.Equal(player.NickName, view.m_StarPage.m_MyRankPVEItem.m_labNickName.text);
            UIViewManager.HidView(UIRankView.VIEW_NAME);
        }

        [Fact]
        public void RanksAreRefilledOnlyWhenTheChangeTagDiffers()
        {
            var player = TestHost.EnterGameAsGuest();
            var scores = Singleton<ScoreRankManager>.Instance;
            var replies = 0;
            // The handler counts each answer to a rank request, whether or not it refilled the
            // list.
            System.Action<ScoreRankManager, int, ScoreRankType> count = (m, code, type) => replies++;
            scores.OnGetRanks += count;
            try
            {
                // GetRanks returns 0 once the request is sent. The answer comes later through
                // OnGetRanks.
                Assert.Equal(0, scores.GetRanks(ScoreRankType.Top));
                Assert.True(TestHost.Pump(() => replies == 1));
                var ranks = scores.TypedRanks[ScoreRankType.Top];
                Assert.NotEmpty(ranks);

                // The same list answers the same tag, so the cached (here emptied) list is not refilled.
                ranks.Clear();
                // The reply still arrives, so the reply count goes up while the list stays empty.
                scores.GetRanks(ScoreRankType.Top);
                Assert.True(TestHost.Pump(() => replies == 2));
                Assert.Empty(ranks);

                // Changing the score on the server changes the list, so the next answer carries a
                // new change tag.
                TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Score += 1000);
                scores.GetRanks(ScoreRankType.Top);
                Assert.True(TestHost.Pump(() => replies == 3));
                // The client-side player keeps its old score, so the refilled entry is expected at
                // that score plus 1000.
                Assert.Contains(ranks, r => r.UserId == player.UserId && r.Score == player.Score + 1000);
            }
            finally
            {
                // The score is restored on the server, and the handler removed, even if the test
                // fails.
                TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Score -= 1000);
                scores.OnGetRanks -= count;
            }
        }

        [Fact]
        public void GrowViewLightsTheTiersUpToMyScoreLevelAndDivision()
        {
            var player = TestHost.EnterGameAsGuest();
            var view = (UIGrowView)UIViewManager.ShowView(UIGrowView.VIEW_NAME);
            // The level is the index of the player's score in the score table.
            var level = Singleton<ScoreManager>.Instance.GetItem(player.Score).ScoreLevel;
            for (var i = 0; i < view.m_ScoreItem.Length; i++)
            {
                // Every tier up to and including my level is ticked, and each tier shows its table
                // name. For example, at level 2 the tiers at indexes 0, 1 and 2 are on.
                Assert.Equal(i <= level, view.m_ScoreItem[i].m_togOK.isOn);
                Assert.Equal(Singleton<ScoreManager>.Instance.ScoreTable[i].Name, view.m_ScoreItem[i].m_labTitle.text);
            }
            var division = Singleton<DivisionManager>.Instance.GetItem(player.DivisionExp).Division;
            for (var i = 0; i < view.m_DivisionItem.Length; i++)
                Assert.Equal(i > division, view.m_DivisionItem[i].m_imgMask.gameObject.activeSelf);
            // The first point toggle is on only once the level is above 0.
            Assert.Equal(0 < level, view.m_Point[0].m_Toggle.isOn);
            UIViewManager.HidView(UIGrowView.VIEW_NAME);
        }

        [Fact]
        public void LineGridRaceIsCachedByDefineTillClearedAndRanked()
        {
            var player = TestHost.EnterGameAsGuest();
            var races = Singleton<LineGridRaceManager>.Instance;
            // The cache is emptied first, so an earlier test's race cannot answer this one.
            races.ClearCache();
            LineGridRace got = null;
            var code = -1;
            // The callback is assigned, not added, so the finally block clears it by setting null.
            races.OnGetRace = (m, c, race) => (code, got) = (c, race);
            try
            {
                TestHost.Server.SetLineGridRace("Grid1", player.UserId, 42000);
                Assert.Equal(0, races.GetRace("Grid1"));
                Assert.True(TestHost.Pump(() => got != null));
                Assert.Equal((0, player.UserId, 42000), (code, got.UserId, got.Duration));
                // The answered race is the very object that GetRaceLocal returns from the cache.
                Assert.Same(got, races.GetRaceLocal("Grid1"));

                // A faster record on the server is not seen while the race is cached.
                TestHost.Server.SetLineGridRace("Grid1", player.UserId, 30000);
                got = null;
                races.GetRace("Grid1");
                Assert.True(TestHost.Pump(() => got != null));
                // While cached, the race still shows 42000, although the server now holds 30000.
                Assert.Equal(42000, got.Duration);
                races.ClearCache();
                // After ClearCache nothing is cached locally, and the next request fetches the
                // 30000 record.
                Assert.Null(races.GetRaceLocal("Grid1"));
                got = null;
                races.GetRace("Grid1");
                Assert.True(TestHost.Pump(() => got != null));
                Assert.Equal(30000, got.Duration);

                // A define that does not exist answers an error and nothing is cached.
                code = -1;
                races.GetRace("NoSuchGrid");
                // An unknown define answers a nonzero code, and no race is cached for it.
                Assert.True(TestHost.Pump(() => code > 0));
                Assert.Null(races.GetRaceLocal("NoSuchGrid"));

                var ranked = 0;
                races.OnGetRanks = (m, c) => ranked++;
                races.GetRanks();
                Assert.True(TestHost.Pump(() => ranked == 1));
                // The ranks list the fastest record, 30000, for Grid1.
                Assert.Contains(races.Ranks, r => r.DefineName == "Grid1" && r.UserId == player.UserId && r.Duration == 30000);
            }
            finally
            {
                races.OnGetRace = null;
                races.OnGetRanks = null;
            }
        }

        /// <summary>
        /// ContestCoins reads the contest coin balance straight from the client-side player.
        /// </summary>
        private static int ContestCoins(Player player) => PlayerCurrencyHelperImpl.GetCurrency(player, CurrencyType.ContestCoin);

        [Fact]
        public void ContestIsListedRegisteredLeftReadiedWarnedAndStarted()
        {
            var player = TestHost.EnterGameAsGuest();
            var contests = Singleton<ContestManager>.Instance;
            var left = -1;
            // Leaving a contest without a registration answers error code 1402.
            contests.OnUnregisterContest = (m, code) => left = code;
            contests.UnregisterContest();
            Assert.True(TestHost.Pump(() => left == 1402));
            contests.OnUnregisterContest = null;
            // A registration is restored only where there is one (the client restores into an empty registration).
            var restored = -1;
            contests.OnResotreContest = (m, code) => restored = code;
            // Restore returns 0 once the request is sent. With nothing registered, the answer is
            // 1402 as well, and RegisteredContest stays null.
            Assert.Equal(0, contests.ResotreRegisteredContest());
            Assert.True(TestHost.Pump(() => restored == 1402));
            contests.OnResotreContest = null;
            Assert.Null(contests.RegisteredContest);

            var list = (UIContestListView)UIViewManager.ShowView(UIContestListView.VIEW_NAME);
            // The list view fills in asynchronously, so the test waits until exactly one contest
            // item shows.
            Assert.True(TestHost.Pump(() => list.m_ItemRoot.transform.childCount == 1));
            var item = list.m_ItemRoot.GetComponentInChildren<UIContestItem>();
            Assert.Equal("Contest1", item.m_Contest.DefineName);
            // The item shows the same contest object the manager keeps for Contest1.
            Assert.Same(item.m_Contest, contests.GetCurrentContest("Contest1"));

            // The server grants a contest present of 2 coins, which the client claims when the
            // registration view opens.
            TestHost.Server.AddContestPresent(player.UserId, 2);
            var coins = ContestCoins(player);
            item.OnClickGo();
            var regist = Object.FindObjectOfType<UIContestRegistView>();
            // Opening the registration view shows the present hint and adds its 2 coins to the
            // player's balance.
            Assert.True(TestHost.Pump(() => TestHost.Hint == string.Format(Language.ContestPresent, 2) && ContestCoins(player) == coins + 2));
            Assert.Equal(Language.ContestRegist, regist.m_labBtn.text);

            // The first click asks for confirmation, and confirming registers the player.
            regist.OnClickRegist();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME)));
            Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => contests.RegisteredContest != null && regist.m_labBtn.text == Language.Cancel));
            // Registering costs 1 coin (coins + 2 − 1). Its one player is this one, and its define
            // name is remembered.
            Assert.Equal((coins + 1, 1, "Contest1"), (ContestCoins(player), contests.RegisteredContest.PlayerCount, contests.LastRegisteredContestDefineName));

            // A second click cancels the registration, and the coin comes back (coins + 2).
            regist.OnClickRegist();
            Assert.True(TestHost.Pump(() => contests.RegisteredContest == null && regist.m_labBtn.text == Language.ContestRegist && ContestCoins(player) == coins + 2));
            regist.OnClickRegist();
            Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => contests.RegisteredContest != null));

            // Readying with 30 shows the countdown panel, with some seconds left.
            TestHost.Server.ReadyContest("Contest1", 30);
            Assert.True(TestHost.Pump(() => regist.m_pnlCountDown.activeSelf && contests.RegisteredContest.State == ContestState.Ready && contests.ReadyCountDown.Seconds > 0));

            var warnings = 0;
            System.Action<ContestManager> warned = m => warnings++;
            // The handler is added to both warning events, so one passive and one abnormal warning
            // make the count 2.
            contests.OnNotifyPassiveWarning += warned;
            contests.OnNotifyAbnormalWarning += warned;
            try
            {
                TestHost.Server.WarnContestPlayer(player.UserId, false);
                TestHost.Server.WarnContestPlayer(player.UserId, true);
                Assert.True(TestHost.Pump(() => warnings == 2));
            }
            finally
            {
                contests.OnNotifyPassiveWarning -= warned;
                contests.OnNotifyAbnormalWarning -= warned;
            }

            TestHost.Server.StartContest("Contest1");
            // Starting the contest closes the registration view.
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIContestRegistView.VIEW_NAME) && contests.RegisteredContest.State == ContestState.Started));
            UIViewManager.HidView(UIContestListView.VIEW_NAME);
        }

        /// <summary>
        /// Registers for Contest1, paid with a contest present of its price.
        /// </summary>
        private static ContestManager RegisterForContest(Player player)
        {
            var contests = Singleton<ContestManager>.Instance;
            // The present of 1 coin pays the registration.
            TestHost.Server.AddContestPresent(player.UserId, 1);
            // The registering contests and the present are requested before registering, in this
            // order.
            contests.GetRegisteringContests(ContestType.Challenge);
            contests.GetContestPresent();
            contests.RegisterContest("Contest1");
            // Registration completes asynchronously. The helper returns only after
            // RegisteredContest is set.
            Assert.True(TestHost.Pump(() => contests.RegisteredContest != null));
            return contests;
        }

        [Fact]
        public void AContestRegistrationIsRestoredOnEnteringTheGameAgain()
        {
            var player = TestHost.EnterGameAsGuest();
            var contests = RegisterForContest(player);
            TestHost.Server.ReadyContest("Contest1", 30);
            Assert.True(TestHost.Pump(() => contests.RegisteredContest.State == ContestState.Ready));
            var before = contests.RegisteredContest;

            var players = Singleton<PlayerController>.Instance;
            // EnterGame again makes the client restore the registration into a new contest object.
            Assert.Equal(0, players.EnterGame(players.ServerName));
            Assert.True(TestHost.Pump(() => contests.RegisteredContest != before));
            // The restored contest keeps the old Id, its Ready state and its define name, and the
            // obsolete score is 500.
            Assert.Equal((before.Id, ContestState.Ready, "Contest1", 500), (contests.RegisteredContest.Id, contests.RegisteredContest.State, contests.LastRegisteredContestDefineName, contests.ObsoleteScore));
            // The countdown restarts from what is left of the 30 seconds, so it stays within 1 to
            // 30.
            Assert.InRange(contests.ReadyCountDown.Seconds, 1, 30);

            // The restored contest, not the one it replaced, follows the server's changes.
            TestHost.Server.StartContest("Contest1");
            Assert.True(TestHost.Pump(() => contests.RegisteredContest.State == ContestState.Started));
        }

        [Fact]
        public void AContestRoundIsFoughtInItsViewAndSettledTillTheContestIsOverOrThePlayerObsoleted()
        {
            var player = TestHost.EnterGameAsGuest();
            var contests = RegisterForContest(player);
            TestHost.Server.ReadyContest("Contest1", 30);
            TestHost.Server.StartContest("Contest1");
            TestHost.Server.StartContestRound("Contest1");
            // Starting a round opens the contest fight view, with a fight controller whose context
            // is set.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME) && FightManager.Instance.Controller?.MyContext != null));
            Assert.IsType<TraditionalPVPFightController>(FightManager.Instance.Controller);
            // In round 1 the player, alone, holds place 1 with 1000 points, and the obsolete score
            // is 500.
            Assert.Equal((1, 500, 1, 1000), (contests.RoundNumber, contests.ObsoleteScore, contests.MyRank.Place, contests.MyRank.Score));
            // The true argument counts inactive children too, and there is exactly one short
            // ranking item.
            Assert.Single(Object.FindObjectOfType<LineContestFightView>().GetComponentsInChildren<ContestShortRankingItem>(true));

            // Entering the game again, as a reconnect does, restores the contest with its round and ranks and
            // returns to its fight.
            var (registered, controller) = (contests.RegisteredContest, FightManager.Instance.Controller);
            var players = Singleton<PlayerController>.Instance;
            Assert.Equal(0, players.EnterGame(players.ServerName));
            // The wait lasts until both the contest object and the fight controller have been
            // replaced, and the fight view shows again.
            Assert.True(TestHost.Pump(() => contests.RegisteredContest != registered && UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME)
                && FightManager.Instance.Controller != controller && FightManager.Instance.Controller?.MyContext != null));
            Assert.Equal((1, 1, 1000), (contests.RoundNumber, contests.Ranks.Count, contests.MyRank.Score));

            // Alone in the contest, the round's one fight is the final: the contest is over after it.
            TestHost.Server.SettleContestFight((player.UserId, 200));
            // Settling the only fight ends the contest. The registration is dropped, and the fight
            // view gives way to the result view.
            Assert.True(TestHost.Pump(() => contests.IsOver && contests.RegisteredContest == null && UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME) && !UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME)));
            Assert.Null(FightManager.Instance.Controller);
            var result = Object.FindObjectOfType<ContestFightResultView>();
            // playerRecordsRoot is a private field, so reflection reads it. Its one record item is
            // this player.
            var root = (Transform)typeof(ContestFightResultView).GetField("playerRecordsRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result);
            Assert.Equal(player.UserId, root.GetComponentsInChildren<ContestFightRecordItem>(true).Single().UserId);
            // The result plays the win sound, which is the last one-shot clip on the shared UI
            // audio source.
            Assert.Same(result.winSettleSound, UISound.GetInstance().GetComponent<AudioSource>().lastOneShotClip);
            // 1000 + 200 = 1200, with no fights left pending, and the player is not obsoleted.
            Assert.Equal((1200, 0, false), (contests.MyRank.Score, contests.PendingFightCount, contests.IsObsoleted));
            result.OnClickBackToLobby();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME)));

            // Under the obsolete score the player is obsoleted, and may register for the next contest.
            RegisterForContest(player);
            TestHost.Server.ReadyContest("Contest1", 30);
            TestHost.Server.StartContest("Contest1");
            TestHost.Server.StartContestRound("Contest1");
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME) && FightManager.Instance.Controller?.MyContext != null));
            TestHost.Server.SettleContestFight((player.UserId, -600));
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ContestObsoletedView.VIEW_NAME) && !UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME)));
            // 400 is below the obsolete score of 500, so the player is obsoleted.
            Assert.Equal((true, 400), (contests.IsObsoleted, contests.MyRank.Score));
            // The obsoleted view's button opens the registration view, where the player is not yet
            // registered.
            Object.FindObjectOfType<ContestObsoletedView>().OnClickRegisterNextRound();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIContestRegistView.VIEW_NAME) && !UIViewManager.ViewIsShow(ContestObsoletedView.VIEW_NAME)));
            Assert.Equal(Language.ContestRegist, Object.FindObjectOfType<UIContestRegistView>().m_labBtn.text);
            UIViewManager.HidView(UIContestRegistView.VIEW_NAME);
        }

        [Fact]
        public void ARoundFinishesWithItsLastFightAndTheNextRoundClosesTheResult()
        {
            var player = TestHost.EnterGameAsGuest();
            var contests = RegisterForContest(player);
            // Four extra players, each on their own connection, join the same contest.
            var others = Enumerable.Range(0, 4).Select(i => new OtherPlayer()).ToList();
            var finished = 0;
            System.Action<ContestManager> onFinished = m => finished++;
            contests.OnNotifyRoundFinished += onFinished;
            try
            {
                foreach (var other in others)
                {
                    TestHost.Server.AddContestPresent(other.UserId, 1);
                    // Each one claims the present before registering, as RegisterForContest does
                    // for the test's player.
                    other.Send(new GetContestPresentReqMsg());
                    other.Got<GetContestPresentRspMsg>();
                    other.Send(new RegisterContestReqMsg { DefineName = "Contest1" });
                    Assert.Equal(0, other.Got<RegisterContestRspMsg>().ErrorCode);
                }
                TestHost.Server.ReadyContest("Contest1", 30);
                TestHost.Server.StartContest("Contest1");
                // Five players: a fight of four (mine) and one of the fifth.
                TestHost.Server.StartContestRound("Contest1");
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME) && FightManager.Instance.Controller?.MyContext != null));
                // All five players are ranked.
                Assert.Equal(5, contests.Ranks.Count);

                TestHost.Server.SettleContestFight((player.UserId, 200));
                // After my fight one fight is still pending, so the round is not finished yet.
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME) && contests.PendingFightCount == 1));
                Assert.Equal(0, finished);
                // Settling the fifth player's fight, the last one pending, finishes the round.
                TestHost.Server.SettleContestFight((others[3].UserId, 100));
                Assert.True(TestHost.Pump(() => finished == 1));
                // The contest goes on, the player is not obsoleted, and the player is first.
                Assert.Equal((false, false, 1), (contests.IsOver, contests.IsObsoleted, contests.MyRank.Place));
                // The result view stays open after the round has finished.
                Assert.True(UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME));

                // Starting the next round closes the result and returns to the fight, in round 2.
                TestHost.Server.StartContestRound("Contest1");
                Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(ContestFightResultView.VIEW_NAME) && contests.RoundNumber == 2
                    && UIViewManager.ViewIsShow(LineContestFightView.VIEW_NAME) && FightManager.Instance.Controller?.MyContext != null));
                TestHost.Server.SettleContestFight((player.UserId, 0));
                TestHost.Server.SettleContestFight((others[3].UserId, 0));
                // Settling both fights of round 2 finishes it, so the count reaches 2.
                Assert.True(TestHost.Pump(() => finished == 2));
                UIViewManager.HidView(ContestFightResultView.VIEW_NAME);
            }
            finally
            {
                contests.OnNotifyRoundFinished -= onFinished;
                // The extra players' connections are closed even if the test fails.
                others.ForEach(o => o.Dispose());
            }
        }

        [Fact]
        public void ChooseContestModeViewTellsTheModeIsComing()
        {
            TestHost.EnterGameAsGuest();
            var view = (UIChooseContestModeView)UIViewManager.ShowView(UIChooseContestModeView.VIEW_NAME);
            // The mode is not available yet, so the click only shows the "in the developing" hint.
            view.OnClickInTheDeveloping();
            Assert.Equal(Language.InTheDeveloping, TestHost.Hint);
            UIViewManager.HidView(UIChooseContestModeView.VIEW_NAME);
        }
    }
}
