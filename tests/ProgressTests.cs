/*
 * Drives the client's progress screens (mail, missions, sign-in, bag items, card fragments, boxes,
 * achievements, activities, chapter covers and buffs) against the test server. Each test enters as
 * a guest and has TestHost.Server change that player's state. It pumps until the client's Player
 * copy shows the change, then calls the screen's click handlers and pumps again until the answer
 * appears in player fields, view state or TestHost.Hint. A repeated take or draw is checked to be
 * refused, either by an error-code hint or by a short pump in which coins or fragments must stay
 * unchanged. Private view fields are read by reflection through Field.
 */
using System.Linq;
using System.Reflection;
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Mail, missions, sign-in, items, cards and boxes, run from their screens.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class ProgressTests
    {
        /// <summary>
        /// Reads an instance field of any visibility from a view by reflection. If the name is not
        /// found, GetField returns null and GetValue throws; if the field is not a T, the result is
        /// null.
        /// </summary>
        private static T Field<T>(object view, string name) where T : class
        {
            return view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(view) as T;
        }

        /// <summary>
        /// The coins the server counts (a test may have changed the client's copy alone).
        /// </summary>
        private static int ServerCoin(Player player) => TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Coin);

        /// <summary>
        /// Unlike these field reads, the coin count comes from the server, so it does not depend on
        /// how far the client's copy has been synced.
        /// </summary>
        [Fact]
        public void MailIsHintedReadItsAttachmentTakenOnceAndMailsDeleted()
        {
            // Every test starts from a fresh guest login, so the mail ids, coins and records below
            // belong to that player only.
            var player = TestHost.EnterGameAsGuest();
            // The hint is found with inactive children included, because its badge may be off
            // before any mail arrives.
            var hint = Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<UINewMailHint>(true);
            var badge = Field<Image>(hint, "mailBtnHint");
            // The first mail carries the Coin100Award attachment; the second has none and only
            // needs reading.
            var giftId = TestHost.Server.AddMail(player.UserId, "Gift", "For you", "Coin100Award");
            var noteId = TestHost.Server.AddMail(player.UserId, "Note", "Hello");
            // Both mails must reach the client and light the lobby badge before the mail view is
            // opened, or the list would be drawn without them.
            Assert.True(TestHost.Pump(() => player.Mails.ContainsKey(giftId) && player.Mails.ContainsKey(noteId) && badge.enabled));
            var coin = ServerCoin(player);

            var view = (UIMailView)UIViewManager.ShowView(UIMailView.VIEW_NAME);
            var list = Field<ScrollRect>(view, "_mailTitleList");
            // Single requires exactly one row for the gift, so a duplicate row from a second sync
            // would fail here.
            var gift = list.content.GetComponentsInChildren<UIMailTitleItem>().Single(item => item.Mail.MailId == giftId);
            // Checking the row selects the mail, and the pump then waits for the server to mark it
            // Read.
            gift.OnCheckChange(true);
            Assert.True(TestHost.Pump(() => player.Mails[giftId].State == MailState.Read));
            view.m_DetailPanel.OnClickTakeAttachments();
            // Taking the attachment adds 100 coins to the server count read before the mail view
            // opened, moves the mail to HasTaken and opens the award view.
            Assert.True(TestHost.Pump(() => player.Mails[giftId].State == MailState.HasTaken && player.Coin == coin + 100 && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));

            // A second take of the same attachment must be refused with the text of error code
            // 1102, and the coins stay at coin + 100.
            view.m_DetailPanel.OnClickTakeAttachments();
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(1102)));
            Assert.Equal(coin + 100, player.Coin);

            // Both rows are marked for deletion first; the view's delete button only works on what
            // is marked.
            foreach (var item in list.content.GetComponentsInChildren<UIMailTitleItem>().Where(item => item.Mail.MailId == giftId || item.Mail.MailId == noteId))
                item.OnClickDelete(true);
            Assert.True(view.m_btnDelete.interactable);
            view.OnClickDelete();
            Assert.True(TestHost.Pump(() => !player.Mails.ContainsKey(giftId) && !player.Mails.ContainsKey(noteId)));
            // The list is read again after the delete, so a row left behind for the gift fails
            // here.
            Assert.DoesNotContain(list.content.GetComponentsInChildren<UIMailTitleItem>(), item => item.Mail.MailId == giftId);
            // The badge must go off once both mails are removed.
            Assert.True(TestHost.Pump(() => !badge.enabled));
            // Both views are hidden here because later tests reuse the same client and check which
            // views are shown.
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UIMailView.VIEW_NAME);
        }
        [Fact]
        public void FinishedDailyMissionsAreTakenTogetherThenTheirPointAward()
        {
            var player = TestHost.EnterGameAsGuest();
            // One unit of progress moves DailyLogin to Finished, which the pump waits to see on
            // the client.
            TestHost.Server.AddMissionProgress(player.UserId, "DailyLogin", 1);
            Assert.True(TestHost.Pump(() => player.MissionRecords.TryGetValue("DailyLogin", out var r) && r.State == MissionState.Finished));
            // The server coin count and the daily point total are read together as the base for
            // the sums below.
            var (coin, points) = (ServerCoin(player), player.DailyMissionPoint);

            var view = (UIMissionView)UIViewManager.ShowView(UIMissionView.VIEW_NAME);
            // Take-all collects every finished daily mission: here DailyLogin gives 100 coins and
            // 10 daily points, and the award view opens.
            view.OnClickTakeAllDayPoint();
            Assert.True(TestHost.Pump(() => player.MissionRecords["DailyLogin"].State == MissionState.Taken && player.Coin == coin + 100 && player.DailyMissionPoint == points + 10
                && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
            // With nothing left finished, a second take-all is refused with the text of error code
            // 1104.
            view.OnClickTakeAllDayPoint();
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(1104)));

            // The first page's first point chest can now be taken with the 10 points just earned.
            var chest = view.m_Pages[0].m_btnAwards[0];
            Assert.True(chest.CanTake() && chest.m_btnTake.interactable);
            chest.OnClickTake();
            // The chest adds another 100 coins, so the total is coin + 200: 100 from the mission,
            // then 100 from the chest. It then turns untakeable, with its button off.
            Assert.True(TestHost.Pump(() => player.Coin == coin + 200 && !chest.CanTake() && !chest.m_btnTake.interactable));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UIMissionView.VIEW_NAME);
        }
        [Fact]
        public void OpeningSignInTakesTodaysAwardAndAnUnreachedBoxOnlyShowsItsAwards()
        {
            var player = TestHost.EnterGameAsGuest();
            // Today is the index the sign-in manager uses for the current day in the award-state
            // bits.
            var today = SignedinManager.Instance.Today;
            var days = player.SignedinDays;
            var view = (UISignedinView)UIViewManager.ShowView(UISignedinView.VIEW_NAME);
            // Only opening the view signs in: the day count rises by one, today's bit is set and
            // the award view opens with no click.
            Assert.True(TestHost.Pump(() => player.GetSignedinAwardState(today) && player.SignedinDays == days + 1 && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);

            // Box 0 is not reached yet, so clicking it only shows its awards in the award view.
            view.m_Boxes[0].OnClick();
            Assert.True(UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME));
            // Asserting the pump's result false checks that box 0's state never turned taken
            // during the 500 ms wait.
            Assert.False(TestHost.Pump(() => player.GetAccSignedinAwardState(0), 500));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UISignedinView.VIEW_NAME);

            // Signed in on the box's third day, the box gives its award once.
            TestHost.Server.WithState(s => s.FindPlayer(player.UserId).SignedinDays = 3);
            // The server's player was changed directly, so this sync message copies SignedinDays
            // to the client, which never hears of the change otherwise.
            TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.SignedinDays), Index = -1, Value = 3 });
            Assert.True(TestHost.Pump(() => player.SignedinDays == 3));
            var coin = player.Coin;
            view = (UISignedinView)UIViewManager.ShowView(UISignedinView.VIEW_NAME);
            // The condition is never true, so the loop runs the whole 200 ms and lets the freshly
            // shown view finish opening before the box is clicked.
            TestHost.Pump(() => false, 200);
            // With three days signed in, box 0 is now reached: its state turns taken and it adds
            // 100 coins.
            view.m_Boxes[0].OnClick();
            Assert.True(TestHost.Pump(() => player.GetAccSignedinAwardState(0) && player.Coin == coin + 100 && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UISignedinView.VIEW_NAME);

            // Today's sign-in reaches the second box's seventh day: the open view shows the day's amounts and gives the box.
            var states = TestHost.Server.WithState(s =>
            {
                var me = s.FindPlayer(player.UserId);
                me.SignedinDays = 6;
                // The bit for today is cleared, so today counts as not yet signed in. SetBit
                // returns the new mask, which is stored on the server and returned for the sync
                // message.
                return me.SignedinAwardStates = BitHelper.SetBit(me.SignedinAwardStates, today, false);
            });
            // The award states are synced before the day count, and the pump waits until both show
            // on the client.
            TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.SignedinAwardStates), Index = -1, Value = states });
            TestHost.Server.NotifyAll(new Models.Msgs.ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.SignedinDays), Index = -1, Value = 6 });
            Assert.True(TestHost.Pump(() => player.SignedinDays == 6 && !player.GetSignedinAwardState(today)));
            view = (UISignedinView)UIViewManager.ShowView(UISignedinView.VIEW_NAME);
            // Opening the view signs in again, turning 6 days into 7 and opening the award view.
            Assert.True(TestHost.Pump(() => player.SignedinDays == 7 && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
            // The first day item's count label is active, so the view shows that day's amount.
            Assert.True(view.m_Items[0].m_labCount.gameObject.activeSelf);
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            var diamonds = player.Diamond;
            // With seven days signed in, box 1 can be taken; it gives 10 diamonds.
            view.m_Boxes[1].OnClick();
            Assert.True(TestHost.Pump(() => player.GetAccSignedinAwardState(1) && player.Diamond == diamonds + 10));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UISignedinView.VIEW_NAME);
        }
        [Fact]
        public void ABagItemIsUsedUpToTheCountHeld()
        {
            var player = TestHost.EnterGameAsGuest();
            // The server grants two of the item; the pump waits until the client's record holds 2.
            TestHost.Server.AddProps(player.UserId, "FireworkProps", 2);
            Assert.True(TestHost.Pump(() => player.GetPropsRecord("FireworkProps")?.Count == 2));
            var record = player.GetPropsRecord("FireworkProps");

            var bag = (UIBagView)UIViewManager.ShowView(UIBagView.VIEW_NAME);
            // The bag row is matched by the item's display name, and clicking its icon opens the
            // use view that is fetched next.
            bag.m_ItemRoot.GetComponentsInChildren<UIBagItem>().Single(item => item.m_labName.text == record.Define.DisplayName).OnClickIcon();
            var use = (UIUseBagItemView)UIViewManager.GetInstance().GetView(UIUseBagItemView.VIEW_NAME);
            // The amount is typed into the count input; using one leaves 1 of the 2.
            use.m_Count.m_Input.text = "1";
            use.OnClickUse();
            Assert.True(TestHost.Pump(() => record.Count == 1));

            bag.m_ItemRoot.GetComponentsInChildren<UIBagItem>().Single(item => item.m_labName.text == record.Define.DisplayName).OnClickIcon();
            use = (UIUseBagItemView)UIViewManager.GetInstance().GetView(UIUseBagItemView.VIEW_NAME);
            // Asking for 9 with only 1 held still ends at 0: the use is limited to the count held.
            use.m_Count.m_Input.text = "9";
            use.OnClickUse();
            Assert.True(TestHost.Pump(() => record.Count == 0));
            UIViewManager.HidView(UIBagView.VIEW_NAME);
        }
        [Fact]
        public void CardFragmentsAreDrawnForDiamondsComposedWornTakenOffAndTheSuitChosen()
        {
            var player = TestHost.EnterGameAsGuest();
            // The diamond delta is computed from the server count so the player ends with exactly
            // 80. The same call also adds 100 coins.
            var diamonds = TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Diamond);
            TestHost.Server.GrantCurrency(player.UserId, 100, 80 - diamonds);
            Assert.True(TestHost.Pump(() => player.Diamond == 80));
            var card = player.PropsCards["ZhaDanCard"];
            var start = card.FragmentCount;
            var slot = (UISlotCardView)UIViewManager.ShowView(UISlotCardView.VIEW_NAME);
            // Each draw costs 20 diamonds and adds 3 fragments to ZhaDanCard. Over the four draws
            // the diamonds go 80, 60, 40, 20, 0 and the fragments rise to start + 12.
            for (var draw = 1; draw <= 4; draw++)
            {
                slot.OnClickLingTong();
                UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
                Assert.True(TestHost.Pump(() => card.FragmentCount == start + 3 * draw && player.Diamond == 80 - 20 * draw && UIViewManager.ViewIsShow(UIFragmentAwardView.VIEW_NAME)));
            }
            // A fifth draw with 0 diamonds is refused.
            slot.OnClickLingTong();
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            // The hint is checked at once, with no pump between confirm and assert.
            Assert.Equal(ErrorCode.ToString(6), TestHost.Hint);
            // Over 300 ms the fragments must not move from start + 12.
            Assert.False(TestHost.Pump(() => card.FragmentCount != start + 12, 300));
            UIViewManager.HidView(UISlotCardView.VIEW_NAME);

            var info = (UICardInfoView)UIViewManager.ShowView(UICardInfoView.VIEW_NAME);
            info.Refresh(card);
            // Raising the card to level 1 takes the fragment count from start + 12 to start + 2,
            // so it uses 10 fragments and makes the card owned.
            info.OnClickUp();
            Assert.True(TestHost.Pump(() => card.Level == 1 && card.FragmentCount == start + 2 && card.IsOwned));
            info.Refresh(card);
            // Use opens the wear view; clicking its first carry item puts the card into slot 0 of
            // suit 0.
            info.OnClickUse();
            var wear = (UICardWearView)UIViewManager.GetInstance().GetView(UICardWearView.VIEW_NAME);
            wear.m_CarryBag.m_ItemRoot.GetComponentsInChildren<UICardCarryItem>().First().OnClick();
            Assert.True(TestHost.Pump(() => player.PropsCardSuits[0].Slot0 == "ZhaDanCard"));
            // Using the card again while it is worn takes it off and leaves the slot an empty
            // string.
            info.OnClickUse();
            Assert.True(TestHost.Pump(() => player.PropsCardSuits[0].Slot0 == string.Empty));

            // The second toggle chooses suit index 1.
            wear.m_CarryBag.OnToggleChange2(true);
            Assert.True(TestHost.Pump(() => player.CurrentPropsCardSuitIndex == 1));

            // A suit chosen in the open wear view keeps the card to wear in its slots.
            info.OnClickUse();
            // With the wear view open again, the third toggle chooses suit 2. The waiting view
            // must be gone before the next click, so the item click is not swallowed.
            wear.m_CarryBag.OnToggleChange3(true);
            Assert.True(TestHost.Pump(() => player.CurrentPropsCardSuitIndex == 2 && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            wear.m_CarryBag.m_ItemRoot.GetComponentsInChildren<UICardCarryItem>().First().OnClick();
            Assert.True(TestHost.Pump(() => player.PropsCardSuits[2].Slot0 == "ZhaDanCard"));
            // The info view is refreshed before use, so it reads the card's current wear state and
            // takes the card off suit 2.
            info.Refresh(card);
            info.OnClickUse();
            Assert.True(TestHost.Pump(() => player.PropsCardSuits[2].Slot0 == string.Empty));
            UIViewManager.HidView(UICardWearView.VIEW_NAME);
            UIViewManager.HidView(UICardInfoView.VIEW_NAME);
        }
        [Fact]
        public void ABoxIsUnlockedThenOpenedAtOnceForItsDiamondsButNotWithout()
        {
            var player = TestHost.EnterGameAsGuest();
            // The diamond delta is minus the server's count, leaving the player with 0 diamonds.
            TestHost.Server.GrantCurrency(player.UserId, 0, -TestHost.Server.WithState(s => s.FindPlayer(player.UserId).Diamond));
            var id = TestHost.Server.AddBox(player.UserId, "WoodBox");
            Assert.True(TestHost.Pump(() => player.Boxes.ContainsKey(id) && player.Diamond == 0));

            var view = (UIBoxView)UIViewManager.ShowView(UIBoxView.VIEW_NAME);
            var item = view.m_BoxItems[0];
            // Clicking a locked box starts its unlock, with the StartUnlock hint.
            item.OnClick();
            Assert.True(TestHost.Pump(() => player.Boxes[id].State == BoxState.Unlocking && TestHost.Hint == Language.StartUnlock));
            item.OnClickOpenNow();
            // Opening at once needs a confirm, and with 0 diamonds it is refused with the text of
            // error code 6; the box stays.
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(6)));
            Assert.True(player.Boxes.ContainsKey(id));

            // Six diamonds are granted. Opening at once then uses all 6, removes the box and shows
            // one of the two award views.
            TestHost.Server.GrantCurrency(player.UserId, 0, 6);
            Assert.True(TestHost.Pump(() => player.Diamond == 6));
            item.OnClickOpenNow();
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => !player.Boxes.ContainsKey(id) && player.Diamond == 0
                && (UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME) || UIViewManager.ViewIsShow(UIFragmentAwardView.VIEW_NAME))));
            // Both award views are hidden because either one may have opened.
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UIFragmentAwardView.VIEW_NAME);
            UIViewManager.HidView(UIBoxView.VIEW_NAME);
        }

        [Fact]
        public void AFinishedAchievementsAwardIsTakenOnceFromItsMainAchievementWhichTheMissionViewsAchievementPageCounts()
        {
            var player = TestHost.EnterGameAsGuest();
            // The records dictionary is kept as the player's own instance, so the lookups below
            // see each sync as it arrives.
            var records = player.AchievementRecords;
            TestHost.Server.FinishAchievement(player.UserId, "AchievementPVE1_2");
            Assert.True(TestHost.Pump(() => records["AchievementPVE1_2"].State == AchievementState.Finished));
            var coin = ServerCoin(player);
            // The count of bombs held is 0 when the player has no record yet.
            var bombs = player.GetPropsRecord("ZhaDanProps")?.Count ?? 0;

            // The mission view's achievement tab shows the page, which counts the child achievements obtained.
            var missions = (UIMissionView)UIViewManager.ShowView(UIMissionView.VIEW_NAME);
            // The page is found with inactive objects included, since its tab is not shown until
            // the toggle below turns on.
            var page = missions.GetComponentInChildren<UIAchivPage>(true);
            page.GetComponentInParent<UITogglePage>(true).Toggle.isOn = true;
            // The page's count reads 1/2 and it holds two items.
            Assert.Equal(("1/2", 2), (page.m_labCount.text, page.m_ItemRoot.transform.childCount));
            page.m_ItemRoot.GetComponentsInChildren<UIAchivItem>().Single(i => i.m_labName.text == records["AchievementPVE"].Define.DisplayName).OnClick();
            var view = (UIAchivChildView)UIViewManager.GetInstance().GetView(UIAchivChildView.VIEW_NAME);
            // Looks a child row up again on each call by the child's display name.
            UIAchivChildItem Child(string name) => view.m_ChildRoot.GetComponentsInChildren<UIAchivChildItem>().Single(i => i.m_labName.text == records[name].Define.DisplayName);
            // Award slot 1 of the finished child takes it: 100 coins, one ZhaDanProps and the
            // award view.
            Child("AchievementPVE1_2").m_Awards[1].OnClick();
            Assert.True(TestHost.Pump(() => records["AchievementPVE1_2"].State == AchievementState.Taken && player.Coin == coin + 100
                && player.GetPropsRecord("ZhaDanProps")?.Count == bombs + 1 && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            // Clicking award slot 0 afterwards only shows the award view; coins must stay at coin
            // + 100 for 300 ms.
            Child("AchievementPVE1_2").m_Awards[0].OnClick();
            Assert.True(UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME));
            Assert.False(TestHost.Pump(() => player.Coin != coin + 100, 300));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UIAchivChildView.VIEW_NAME);
            // With the done toggle on, the page lists no items.
            page.OnClickDone(true);
            Assert.Equal(0, page.m_ItemRoot.transform.childCount);
            missions.Close();
        }

        [Fact]
        public void AnotherPlayersMedalsAreShownInTheirSpace()
        {
            TestHost.EnterGameAsGuest();
            // Disposing the other player at the end of the block ends its session before the next
            // test.
            using (var other = new OtherPlayer())
            {
                TestHost.Server.FinishAchievement(other.UserId, "AchievementGrid1Top3");
                var space = (UIPlayerSpaceView)UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME);
                // Querying the other player's id loads their info; the honour toggle shows the
                // medal page.
                space.QueryInfo(other.UserId);
                space.OnClickHonour(true);
                // The achievement manager switches to the other player's id, and the page holds
                // the one medal finished on their side.
                Assert.True(TestHost.Pump(() => AchievementManager.Instance.UserId == other.UserId && space.m_HonourPage.m_ItemRoot.transform.childCount == 1));
                Assert.Equal("1/4", space.m_HonourPage.m_labCount.text);
                // The page's toggle root is hidden when showing another player's medals.
                Assert.False(space.m_HonourPage.m_togRoot.activeSelf);
                space.Close();
            }
        }

        [Fact]
        public void TheActivityViewListsTheOpenActivitiesAndTakesAFinishedActivityMissionOnce()
        {
            var player = TestHost.EnterGameAsGuest();
            TestHost.Server.AddMissionProgress(player.UserId, "ActivityNewbieLogin", 1);
            Assert.True(TestHost.Pump(() => player.MissionRecords.TryGetValue("ActivityNewbieLogin", out var r) && r.State == MissionState.Finished));
            var coin = ServerCoin(player);

            var view = (UIActiveView)UIViewManager.ShowView(UIActiveView.VIEW_NAME);
            // Lists the names of the shown activities in order: ActivityNewbie comes first and
            // ActivitySpring must be absent.
            var listed = view.m_ActiveRoot.GetComponentsInChildren<UIActiveItem>().Select(i => i.m_Define.Name).ToList();
            Assert.Equal("ActivityNewbie", listed[0]);
            Assert.DoesNotContain("ActivitySpring", listed);
            // The time label shows the open description of the first activity row.
            Assert.Equal(view.m_ActiveRoot.GetComponentInChildren<UIActiveItem>().m_Define.OpenDescription, view.m_labTime.text);
            // Single requires exactly one mission row for the shown activity.
            view.m_MissionRoot.GetComponentsInChildren<UIMissionItem>().Single().OnClickTake();
            Assert.True(TestHost.Pump(() => player.MissionRecords["ActivityNewbieLogin"].State == MissionState.Taken && player.Coin == coin + 100
                && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            // The row is looked up again after the take.
            var row = view.m_MissionRoot.GetComponentsInChildren<UIMissionItem>().Single();
            Assert.Equal(Language.MissionStateTaken, row.m_labState.text);
            // A second take must neither change the coins nor show the waiting view during 300 ms.
            row.OnClickTake();
            Assert.False(TestHost.Pump(() => player.Coin != coin + 100 || UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME), 300));
            view.Close();
        }

        [Fact]
        public void AChapterCoversAwardIsOnlyShownUntilAllItsPiecesAreThenTakenOnceFromTheCollectionBook()
        {
            var player = TestHost.EnterGameAsGuest();
            // The cover record is held so its progress and state can be watched as the server adds
            // pieces.
            var cover = player.ChapterCovers["ChapterCover1"];
            TestHost.Server.AddChapterElement(player.UserId, "ChapterElement1_1");
            Assert.True(TestHost.Pump(() => cover.Progress == 1 && player.ChapterElements.ContainsKey("ChapterElement1_1")));

            ((UICollectImageStartView)UIViewManager.ShowView(UICollectImageStartView.VIEW_NAME)).OnClickStart();
            var book = ((UICollectImageView)UIViewManager.GetInstance().GetView(UICollectImageView.VIEW_NAME)).m_CIP;
            // The award panel is hidden on the first paper and shown on paper 2, which reads 1/2
            // with one piece of two.
            Assert.False(book.m_pnlAward.activeSelf);
            book.OnClickNext();
            Assert.True(TestHost.Pump(() => book.m_Book.CurrentPaper == 2 && book.m_pnlAward.activeSelf));
            Assert.Equal("1/2", book.m_labProcess.text);
            // With the cover unfinished, take only shows the award view.
            book.OnClickTakeAward();
            Assert.True(UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);

            TestHost.Server.AddChapterElement(player.UserId, "ChapterElement1_2");
            Assert.True(TestHost.Pump(() => cover.State == ChapterCoverState.Finished));
            // Both currencies are read from the server once the cover is finished, as the base for
            // the take below.
            var (coin, diamond) = TestHost.Server.WithState(s => (s.FindPlayer(player.UserId).Coin, s.FindPlayer(player.UserId).Diamond));
            book.OnClickTakeAward();
            // Taking the finished cover gives 100 coins and 10 diamonds and sets it to Taken.
            Assert.True(TestHost.Pump(() => cover.State == ChapterCoverState.Taken && player.Coin == coin + 100 && player.Diamond == diamond + 10
                && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME) && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            // A second take must not change the coins during 300 ms.
            book.OnClickTakeAward();
            Assert.False(TestHost.Pump(() => player.Coin != coin + 100, 300));
            UIViewManager.HidView(UIAwardView.VIEW_NAME);
            UIViewManager.HidView(UICollectImageView.VIEW_NAME);
        }

        [Fact]
        public void ABuffTheServerGivesShowsInTheLobbysBufferPanelWithItsTimeLeft()
        {
            var player = TestHost.EnterGameAsGuest();
            // The lobby opens anew, so its panel follows the player's buffs as they are now (a new login replaced them).
            UIViewManager.HidView(UILobbyView.VIEW_NAME);
            // The buffer panel is read from the lobby view as ShowView returns it.
            var panel = Field<UIBufferPlane>(UIViewManager.ShowView(UILobbyView.VIEW_NAME), "m_BufferPanel");
            TestHost.Server.AddBuff(player.UserId, "LuoPanBuff");
            Assert.True(TestHost.Pump(() => player.Buffs.ContainsKey("LuoPanBuff") && panel.m_ItemRoot.transform.childCount == 1));
            var item = panel.m_ItemRoot.GetComponentInChildren<UIBufferItem>();
            // The item must show the very buff object the player holds, not a copy.
            Assert.Same(player.Buffs["LuoPanBuff"], item.m_Buff);
            // The remaining time may drop between building the hints and the click, so hints for
            // 0, 1 and 2 seconds late are all accepted.
            var hints = Enumerable.Range(0, 3).Select(late => string.Format(Language.BufferHint, item.m_Buff.Define.DisplayName,
                TimeSpanExtensions.ToStringWithUnit(System.TimeSpan.FromSeconds(item.m_Buff.RemainingTime - late), true))).ToList();
            item.OnClick();
            Assert.Contains(TestHost.Hint, hints);
        }

        [Fact]
        public void ADailyMissionIsTakenFromItsRowAndTheDailyResetNoticeRedrawsTheMissionViewAnew()
        {
            var player = TestHost.EnterGameAsGuest();
            // The daily reset first clears earlier progress, so DailyLogin can finish with daily
            // points at 0.
            TestHost.Server.ResetMissions(player.UserId, MissionResetMode.Daily);
            TestHost.Server.AddMissionProgress(player.UserId, "DailyLogin", 1);
            Assert.True(TestHost.Pump(() => player.MissionRecords.TryGetValue("DailyLogin", out var r) && r.State == MissionState.Finished && player.DailyMissionPoint == 0));

            var view = (UIMissionView)UIViewManager.ShowView(UIMissionView.VIEW_NAME);
            var page = view.m_Pages[0];
            // Looks the row up again on each call, since the reset below redraws the page's rows.
            UIMissionItem Row() => page.m_ItemRoot.GetComponentsInChildren<UIMissionItem>().Single(i => i.m_Record.DefineName == "DailyLogin");
            Row().OnClickTake();
            // Taking from the row sets the point label to 10.
            Assert.True(TestHost.Pump(() => player.MissionRecords["DailyLogin"].State == MissionState.Taken && page.m_pointValue.text == "10"
                && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));

            // A second daily reset must redraw the open page: the points read 0 and the row is
            // Unlocked again.
            TestHost.Server.ResetMissions(player.UserId, MissionResetMode.Daily);
            Assert.True(TestHost.Pump(() => page.m_pointValue.text == "0"));
            Assert.Equal((MissionState.Unlocked, Language.MissionStateUnlocked), (player.MissionRecords["DailyLogin"].State, Row().m_labState.text));
            view.Close();
        }

        [Fact]
        public void TheChasePackageIsDrawnFreeOnceThenCostsCoinsThatAreCheckedBeforeTheDraw()
        {
            var player = TestHost.EnterGameAsGuest();
            // The coin delta is minus the server's count, leaving 0 coins; the pump also waits for
            // the one free draw.
            TestHost.Server.GrantCurrency(player.UserId, -ServerCoin(player), 0);
            Assert.True(TestHost.Pump(() => player.Coin == 0 && player.ChaseFreeDrawTimes == 1));
            // Fragments are summed over every card, since the draw may land on any card.
            int Fragments() => player.PropsCards.Values.Sum(c => c.FragmentCount);
            var fragments = Fragments();

            var slot = (UISlotCardView)UIViewManager.ShowView(UISlotCardView.VIEW_NAME);
            // The free draw skips the confirm dialog, adds one fragment, uses up the free draw and
            // starts its cooldown.
            slot.OnClickZhuDian();
            Assert.False(UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME));
            Assert.True(TestHost.Pump(() => Fragments() == fragments + 1 && player.ChaseFreeDrawTimes == 0 && player.InChaseFreeDrawCd
                && UIViewManager.ViewIsShow(UIFragmentAwardView.VIEW_NAME)));
            UIViewManager.HidView(UIFragmentAwardView.VIEW_NAME);

            // The paid draw asks for confirmation, and with 0 coins it is refused with the text of
            // error code 19 before any fragment changes.
            slot.OnClickZhuDian();
            Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.Equal(ErrorCode.ToString(19), TestHost.Hint);
            Assert.False(TestHost.Pump(() => Fragments() != fragments + 1, 300));
            UIViewManager.HidView(UISlotCardView.VIEW_NAME);
        }
    }
}
