using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PVE chapters and levels: the map and its level panel, a level's preview and its boost items.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class PveTests
    {
        private static T Field<T>(object target, string name) where T : class
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target) as T;
        }

        /// <summary>
        /// Starts the level from its preview, as the player does, skipping the story lines shown before and at
        /// the start of the fight, until its battle runs.
        /// </summary>
        private static PVEFightController StartLevel(string levelName)
        {
            // A fight another test left running is quit first, its view closed: a player plays one fight at a time
            // (a PVP view whose fight never got its data throws as it closes, once it has let go of the fight).
            if (FightManager.Instance.Controller != null)
            {
                try
                {
                    UIViewManager.HidView(LinePVPFightView.VIEW_NAME);
                }
                catch (System.NullReferenceException)
                {
                }
                FightManager.Instance.Controller?.Quit();
                Assert.True(TestHost.Pump(() => FightManager.Instance.Controller == null));
            }
            var preview = (UIPveLevelAwardPreviewView)UIViewManager.ShowView(UIPveLevelAwardPreviewView.VIEW_NAME);
            preview.CustomAction(PVEChapterManager.Instance.GetLevelByName(levelName));
            preview.OnClickStartFight();
            Assert.True(TestHost.Pump(() =>
            {
                SkipStory();
                return FightManager.Instance.Controller is PVEFightController c && c.StateId == PVEFightStateId.ChuZhiState;
            }));
            return (PVEFightController)FightManager.Instance.Controller;
        }

        private static void SkipStory()
        {
            var story = UnityEngine.Object.FindObjectOfType<UIStoryLineView>();
            if (story != null && story.State == UIBaseView.ShowState.Show)
                story.OnClickSkip();
        }

        private static void Click(LinePVEFightV2View view, ILineCell cell)
        {
            view.MyCheckerboard.CellCtrller.GetCellItemUI(cell.LinePoint).OnClick();
        }

        private static void CloseViews(params string[] names)
        {
            foreach (var name in names)
                UIViewManager.HidView(name);
            Waiting.Hide();
            Assert.True(TestHost.Pump(() => names.All(n => !UIViewManager.ViewIsShow(n))));
        }

        [Fact]
        public void ALevelIsChosenOnTheMapAndItsBoostItemIsBoughtAndTakenButALockedLevelDoesNotOpen()
        {
            var player = TestHost.EnterGameAsGuest();
            var map = (UIChoosePVEMapView)UIViewManager.ShowView(UIChoosePVEMapView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => map.State == UIBaseView.ShowState.Show));
            map.OnClickChapter();
            var chapters = UnityEngine.Object.FindObjectOfType<UIChoosePVEChapterView>();
            chapters.m_Items[0].OnClick();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIChoosePVEChapterView.VIEW_NAME)));
            Assert.Equal(PVEChapterManager.Instance.Chapters[0].Title, map.m_labTitle.text);

            // The section opens the level panel with the chapter's levels; the latest level opens its preview.
            var section = map.GetComponentInChildren<UILittleChapterItem>();
            section.OnClick(true);
            var levels = Field<PVEMapItem[]>(map._UiChoosePveLevel, "_pveMapItems");
            Assert.True(map._UiChoosePveLevel.IsShowing());
            Assert.Equal("1-3", Field<UnityEngine.UI.Text>(levels[2], "_title").text);
            levels[2].OnClick();
            Assert.Equal(Language.LevelNotUnlock, HintUtility.LastHint);
            Assert.False(UIViewManager.ViewIsShow(UIPveLevelAwardPreviewView.VIEW_NAME));
            levels[0].OnClick();
            var preview = UnityEngine.Object.FindObjectOfType<UIPveLevelAwardPreviewView>();
            Assert.Equal("第一章 1-1", Field<UnityEngine.UI.Text>(preview, "_title").text);

            // With none left, the boost item opens its goods; bought, it is taken into the fight.
            var boost = Field<UnityEngine.UI.ScrollRect>(preview, "_propsList").content.GetComponentInChildren<PassiveSkillPropsItem>();
            var owned = player.GetPropsRecord("UpgradeDeckProps")?.Count ?? 0;
            if (owned == 0)
            {
                boost.OnClickUse(true);
                var buy = UnityEngine.Object.FindObjectOfType<UIBuyPvePassivePropsView>();
                Assert.True(UIViewManager.ViewIsShow(UIBuyPvePassivePropsView.VIEW_NAME));
                TestHost.Server.GrantCurrency(player.UserId, 100, 0);
                Assert.True(TestHost.Pump(() => player.Coin >= 100));
                Field<UnityEngine.UI.ScrollRect>(buy, "_goodsList").content.GetComponentInChildren<PassiveSkillPropsGoodsItem>().OnClickBuy();
                Assert.True(TestHost.Pump(() => player.GetPropsRecord("UpgradeDeckProps")?.Count > 0));
                CloseViews(UIBuyPvePassivePropsView.VIEW_NAME);
            }
            boost.OnClickUse(true);
            Assert.Equal(new[] { "UpgradeDeckProps" }, Field<System.Collections.Generic.List<string>>(preview, "_passiveSkillPropsList"));
            // The map scrolls to the chosen section 100 ms after it is drawn; it stays open till then.
            TestHost.Pump(() => false, 200);
            CloseViews(UIPveLevelAwardPreviewView.VIEW_NAME, UIChoosePVEMapView.VIEW_NAME);
        }
    
        [Fact]
        public void ALevelIsPlayedFromItsStoryThroughScoreComboAndBombToItsPassWithStarsAndRecord()
        {
            var player = TestHost.EnterGameAsGuest();
            var ctrller = StartLevel("PVE1_1");
            var view = UnityEngine.Object.FindObjectOfType<LinePVEFightV2View>();
            var context = (PVEFightContext)ctrller.MyContext;
            var target = context.TargetCellsCompleteCount.Values.Single();
            Assert.Equal(new[] { "Story1_1Start", "Story1_1Middle" }, PlayerSettings.Instance.Settings.PlayedStoryLine.Intersect(new[] { "Story1_1Start", "Story1_1Middle" }).ToArray());

            // Two cells of one card: the score, the combo and the target follow, and the score earns the bomb.
            var cells = ctrller.MyLineGrid.Cast<ILineCell>().ToList();
            var pair = cells.Where(c => c.CardDefineName == cells[0].CardDefineName).ToList();
            Click(view, pair[0]);
            Click(view, pair[1]);
            Assert.True(TestHost.Pump(() => context.CanUseBomb));
            Assert.Equal(20, context.Score);
            Assert.Equal(1, context.MaxComboCount);
            Assert.Equal(2, target.Count);

            // The bomb on a cell takes off its pair: the board is clear and the targets reached, so the level passes.
            var stars = player.TotalPVEStar - (player.PVELevelRecords.TryGetValue("PVE1_1", out var record) ? record.Star : 0);
            var bomb = Field<PveBombGettingProgress>(view, "_pveBombGettingProgress");
            bomb.OnClickBomb();
            Click(view, cells.First(c => !pair.Contains(c)));
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIPVEPassLevelV2View") && player.LastPassedPVELevelName == "PVE1_1"));
            Assert.Equal(4, target.Count);
            var pass = UnityEngine.Object.FindObjectOfType<AppCore.UIPVEPassLevelV2View>();
            Assert.True(TestHost.Pump(() => Field<UnityEngine.UI.ScrollRect>(pass, "_awardList").content.childCount > 0));
            Assert.True(TestHost.Pump(() => FightManager.Instance.Controller == null));
            Assert.True(TestHost.Pump(() => { SkipStory(); return PlayerSettings.Instance.Settings.PlayedStoryLine.Contains("Story1_1End"); }));
            Assert.Equal(3, player.PVELevelRecords["PVE1_1"].Star);
            Assert.Equal("PVE1_2", player.LastPVELevelName);
            Assert.Equal(stars + 3, player.TotalPVEStar);

            // The next level's preview opens from the pass view.
            pass.OnClickNextLevel();
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow("UIPVEPassLevelV2View")));
            Assert.Equal("第一章 1-2", Field<UnityEngine.UI.Text>(UnityEngine.Object.FindObjectOfType<UIPveLevelAwardPreviewView>(), "_title").text);
            CloseViews(UIPveLevelAwardPreviewView.VIEW_NAME, LinePVEFightV2View.VIEW_NAME);
        }

        [Fact]
        public void WhenTheTimeIsUpARebirthIsBoughtForDiamondsButNotWithoutThemAndDecliningFailsTheLevel()
        {
            var player = TestHost.EnterGameAsGuest();
            var ctrller = StartLevel("PVE1_1");
            var stars = player.TotalPVEStar;
            TestHost.Server.GrantCurrency(player.UserId, 0, -player.Diamond);
            Assert.True(TestHost.Pump(() => player.Diamond == 0));
            TestHost.Server.EndPveFightTime(player.UserId);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIPVEBuyRebornDialogView.VIEW_NAME)));

            // Without diamonds the rebirth is refused and offered still; with them it gives the time again.
            var dialog = UnityEngine.Object.FindObjectOfType<UIPVEBuyRebornDialogView>();
            dialog.OnClickBuy();
            Assert.True(TestHost.Pump(() => HintUtility.LastHint == ErrorCode.ToString(6)));
            Assert.True(UIViewManager.ViewIsShow(UIPVEBuyRebornDialogView.VIEW_NAME));
            TestHost.Server.GrantCurrency(player.UserId, 0, 10);
            Assert.True(TestHost.Pump(() => player.Diamond == 10));
            dialog.OnClickBuy();
            Assert.True(TestHost.Pump(() => ctrller.StateId == PVEFightStateId.ChuZhiState && !UIViewManager.ViewIsShow(UIPVEBuyRebornDialogView.VIEW_NAME)));
            Assert.Equal(0, player.Diamond);

            // Declined, the level fails: the fail view shows the level and its score, and the record stays.
            TestHost.Server.EndPveFightTime(player.UserId);
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIPVEBuyRebornDialogView.VIEW_NAME)));
            UnityEngine.Object.FindObjectOfType<UIPVEBuyRebornDialogView>().OnClickCancel();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIPVEFailToPassLevelView.VIEW_NAME) && FightManager.Instance.Controller == null));
            var fail = UnityEngine.Object.FindObjectOfType<UIPVEFailToPassLevelView>();
            Assert.Equal("第一章 1-1", Field<UnityEngine.UI.Text>(fail, "_title").text);
            Assert.Equal("0", Field<UnityEngine.UI.Text>(fail, "_score").text);
            Assert.Equal(stars, player.TotalPVEStar);

            // Fighting again opens the level's preview once the fail view has closed.
            fail.OnClickFightAgain();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIPveLevelAwardPreviewView.VIEW_NAME) && !UIViewManager.ViewIsShow(UIPVEFailToPassLevelView.VIEW_NAME)));
            Assert.Equal("第一章 1-1", Field<UnityEngine.UI.Text>(UnityEngine.Object.FindObjectOfType<UIPveLevelAwardPreviewView>(), "_title").text);
            CloseViews(UIPveLevelAwardPreviewView.VIEW_NAME, LinePVEFightV2View.VIEW_NAME);
        }

        [Fact]
        public void AStartWithoutPowerIsRefusedAndTwoCellsOfDifferentCardsDoNotConnectTillTheFightIsQuit()
        {
            var player = TestHost.EnterGameAsGuest();
            var power = TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Power);
            TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Power = 0);
            try
            {
                var preview = (UIPveLevelAwardPreviewView)UIViewManager.ShowView(UIPveLevelAwardPreviewView.VIEW_NAME);
                preview.CustomAction(PVEChapterManager.Instance.GetLevelByName("PVE1_1"));
                preview.OnClickStartFight();
                Assert.True(TestHost.Pump(() => { SkipStory(); return HintUtility.LastHint == ErrorCode.ToString(1502); }));
                Assert.False(FightManager.Instance.Controller is PVEFightController);
                Assert.False(UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME));
            }
            finally
            {
                TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Power = power);
            }

            var ctrller = StartLevel("PVE1_1");
            var view = UnityEngine.Object.FindObjectOfType<LinePVEFightV2View>();
            var cells = ctrller.MyLineGrid.Cast<ILineCell>().ToList();
            int? code = null;
            System.Action<IFightController, int> onConnect = (c, e) => code = e;
            ctrller.OnConnectLineCell += onConnect;
            Click(view, cells[0]);
            Click(view, cells.First(c => c.CardDefineName != cells[0].CardDefineName));
            Assert.True(TestHost.Pump(() => code != null));
            ctrller.OnConnectLineCell -= onConnect;
            Assert.Equal(15014, code);
            Assert.Equal(0, ((PVEFightContext)ctrller.MyContext).Score);
            Assert.DoesNotContain(cells, c => c.IsEmpty);

            view.OnClickQuitFight();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => FightManager.Instance.Controller == null && !UIViewManager.ViewIsShow(LinePVEFightV2View.VIEW_NAME)));
        }
    }
}
