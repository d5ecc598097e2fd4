/*
 * Drives the client's shop, payment and VIP views against the in-process test server of TestHost
 * and checks the currencies, props, orders and hints that result on both sides. Each test enters
 * as the guest player shared by the collection. Have first sets that player's coins and diamonds
 * to known amounts. The views are then clicked the way a player would, and TestHost.Pump waits for
 * the server's answers to reach the client. Money goods pass through PayThenConfirm, so an order
 * exists but gives nothing until the test confirms its payment. Changed server config and VIP time
 * are put back in finally blocks, so later tests start from the same state.
 */
using System;
using System.Linq;
using System.Reflection;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Msgs;
using Server;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class ShopTests
    {
        /// <summary>
        /// The cast throws InvalidCastException if the view shown under that name is not a T.
        /// </summary>
        private static T Show<T>(string viewName) where T : UIBaseView
        {
            return (T)UIViewManager.ShowView(viewName);
        }

        /// <summary>
        /// The server grants what brings the player to these amounts, and the client is synced.
        /// </summary>
        private static void Have(Player me, int coin, int diamond)
        {
            // Both amounts are read inside WithState from the server's own record, not from the
            // client's copy, which may still lag behind.
            var (c, d) = TestHost.Server.WithState(s => (s.FindPlayer(me.UserId).Coin, s.FindPlayer(me.UserId).Diamond));
            // Only the difference is granted. From 30 coins, a target of 150 grants 120, and a
            // lower target passes a negative difference unchanged.
            TestHost.Server.GrantCurrency(me.UserId, coin - c, diamond - d);
            // Pump waits until the client's copy shows both target amounts, so the test does not
            // go on with stale numbers.
            Assert.True(TestHost.Pump(() => me.Coin == coin && me.Diamond == diamond));
        }

        /// <summary>
        /// Clicks the page's item of that goods, which opens the goods info view, and gives that view. (The
        /// refresh button's placeholder sits right under the page, so hiding its parent hides the page.)
        /// </summary>
        private static UIGoodsInfoView Open(UIShopView shop, string goods)
        {
            // The true argument also finds inactive items, and Single throws unless exactly one
            // item on the page carries that goods name.
            shop.m_PageNormal.m_GoodsRoot.GetComponentsInChildren<UIGoodItem>(true).Single(i => i.m_Define.Name == goods).OnClick();
            Assert.True(UIViewManager.ViewIsShow(UIGoodsInfoView.VIEW_NAME));
            return UnityEngine.Object.FindObjectOfType<UIGoodsInfoView>();
        }

        [Fact]
        public void BuyingWithCoinsGivesTheGoodsAndTooFewCoinsAreRefused()
        {
            var me = TestHost.EnterGameAsGuest();
            Have(me, 150, 0);
            var shop = Show<UIShopView>(UIShopView.VIEW_NAME);
            shop.OnRecommendChange(true);
            var info = Open(shop, "ZhaDanPropsGoods");
            var props = me.GetPropsRecord("ZhaDanProps")?.Count ?? 0;

            info.m_GP.OnClickBuy();
            // The first buy takes 150 down to 50, so the goods cost 100 coins and add exactly one
            // ZhaDanProps. The closed waiting view shows the request has finished.
            Assert.True(TestHost.Pump(() => me.Coin == 50 && me.GetPropsRecord("ZhaDanProps")?.Count == props + 1 && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));

            // OnBuyGoods is the only place the refusal code shows, so a handler records it and is
            // removed in finally whether or not the wait succeeds.
            int? refused = null;
            Action<ShopManager, int, GoodsDefine> onBuy = (sender, code, define) => refused = code;
            ShopManager.Instance.OnBuyGoods += onBuy;
            try
            {
                info.m_GP.OnClickBuy();
                // The second buy needs 100 coins while only 50 are left, so the buy event must
                // report code 19.
                Assert.True(TestHost.Pump(() => refused == 19 && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            }
            finally
            {
                ShopManager.Instance.OnBuyGoods -= onBuy;
            }
            // The refused buy must change nothing on the client or on the server: still 50 coins
            // and the same prop count.
            Assert.Equal((50, props + 1), (me.Coin, me.GetPropsRecord("ZhaDanProps").Count));
            Assert.Equal(50, TestHost.Server.WithState(s => s.FindPlayer(me.UserId).Coin));
            info.Close();
            shop.Close();
        }

        [Fact]
        public void RefreshingTheStockForDiamondsListsTheStockGoodsAndABuyTakesOne()
        {
            var me = TestHost.EnterGameAsGuest();
            // 100 coins and 10 diamonds: the refresh takes the 10 diamonds and the later buy takes
            // 50 coins.
            Have(me, 100, 10);
            var shop = Show<UIShopView>(UIShopView.VIEW_NAME);
            shop.OnPVEChange(true);
            shop.m_PageNormal.OnClickRefresh();
            // The refresh asks for confirmation first; nothing is spent until the dialog's confirm
            // is clicked.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME)));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            // After the refresh the page holds a single item, and the diamonds fall from 10 to 0.
            Assert.True(TestHost.Pump(() => me.Diamond == 0 && shop.m_PageNormal.m_GoodsRoot.transform.childCount == 1));
            Assert.Equal(2, me.PassStockGoodses["ZhaDanStockGoods"].Quantity);

            var info = Open(shop, "ZhaDanStockGoods");
            info.m_GP.OnClickBuy();
            // One buy lowers the stock quantity from 2 to 1 and coins from 100 to 50.
            Assert.True(TestHost.Pump(() => me.PassStockGoodses["ZhaDanStockGoods"].Quantity == 1 && me.Coin == 50));
            info.Close();
            shop.Close();
        }

        [Fact]
        public void AMoneyPurchaseStaysUnpaidUntilThePaymentIsConfirmedThenDelivers()
        {
            var me = TestHost.EnterGameAsGuest();
            Have(me, 0, 0);
            var charge = me.MonthlyAccCharge;
            int? confirmed = null;
            GoodsDefine delivered = null;
            // The confirmation code and the delivered goods arrive only through these events, so
            // both handlers are removed in finally.
            Action<PayController, int> onConfirm = (sender, code) => confirmed = code;
            // Only a delivery with code 0 records the goods; any other code leaves delivered at
            // null.
            Action<ShopManager, int, GoodsDefine> onDelivered = (sender, code, define) => delivered = code == 0 ? define : null;
            PayController.Instance.OnConfirmPayOrder += onConfirm;
            ShopManager.Instance.OnNotifyBuyMoneyGoods += onDelivered;
            try
            {
                var shop = Show<UIShopView>(UIShopView.VIEW_NAME);
                shop.OnDiamondChange(true);
                var info = Open(shop, "Diamond60");
                info.m_GP.OnClickBuy();
                Assert.True(TestHost.Pump(() => confirmed != null));
                // Before the test confirms payment, the client's own check of the order reports
                // OrderNotPaid.
                Assert.Equal(ShopErrorCode.OrderNotPaid, confirmed);
                // The user's last order is taken to be the one this buy just made.
                var order = TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Values.Last(o => o.UserId == me.UserId));
                Assert.False(TestHost.Server.WithState(s => order.Paid));
                // Pump must run out its wait of 300 with the diamonds still at 0, so an unpaid
                // order gives nothing.
                Assert.False(TestHost.Pump(() => me.Diamond != 0, 300));

                Assert.True(TestHost.Server.ConfirmPayment(order.OrderId));
                // Confirmation delivers 60 diamonds and raises the monthly charge total by 6.
                Assert.True(TestHost.Pump(() => delivered?.Name == "Diamond60" && me.Diamond == 60 && me.MonthlyAccCharge == charge + 6));
                confirmed = null;
                // Once the order is delivered, asking again is accepted and reports 0.
                Assert.Equal(0, PayController.Instance.ConfirmPayOrder(order.OrderId));
                Assert.True(TestHost.Pump(() => confirmed == 0));
                // A second server-side confirmation of the same order returns false.
                Assert.False(TestHost.Server.ConfirmPayment(order.OrderId));
                info.Close();
                shop.Close();
            }
            finally
            {
                PayController.Instance.OnConfirmPayOrder -= onConfirm;
                ShopManager.Instance.OnNotifyBuyMoneyGoods -= onDelivered;
            }
        }

        [Fact]
        public void AMinorsMoneyPurchaseOverTheLimitIsRefusedBeforeAnyOrder()
        {
            var me = TestHost.EnterGameAsGuest();
            var auth = Singleton<AuthController>.Instance;
            // Real-named as a 15-year-old while anti-addiction is still off (so no play-time warning is armed).
            TestHost.Server.NotifyAll(new AuthenticateRealNameRspMsg { IsRealName = true, Age = 15, AntiAddictionRemainingTime = 3600 });
            Assert.True(TestHost.Pump(() => auth.Age == 15));
            // Turned on only after the age has reached the client, per the comment above; the
            // client sees the change only after it asks for the live config again.
            TestHost.Server.ClientConfig.EnabledAntiAddiction = true;
            try
            {
                Singleton<LiveController>.Instance.Request();
                Assert.True(TestHost.Pump(() => Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction));
                // Order count before the buy, to prove later that no order was added.
                var orders = TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Count);

                UIGoodPreviewBase.Buy("Diamond680");
                Assert.True(UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME));
                var dialog = UnityEngine.Object.FindObjectOfType<ConfirmDialogView>();
                // The dialog's message is a private field, so it is read by reflection; a rename
                // of that field makes this return null.
                var msg = (Text)typeof(ConfirmDialogView).GetField("msg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                // The limit shown is 200 minus this month's charge, never below 0. With 30 already
                // charged the dialog shows 170, and with 250 it shows 0.
                Assert.Equal(string.Format(Language.AntiAddictionChargeAgeBetween8And16, 50, Math.Max(200 - me.MonthlyAccCharge, 0)), msg.text);
                dialog.OnClickComfirm();
                // Even after the player confirms the dialog, no order reaches the server within
                // the wait of 300.
                Assert.False(TestHost.Pump(() => TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Count) != orders, 300));
            }
            finally
            {
                // Anti-addiction is switched off again and the client refreshed, so other tests in
                // the shared collection buy freely.
                TestHost.Server.ClientConfig.EnabledAntiAddiction = false;
                Singleton<LiveController>.Instance.Request();
                TestHost.Pump(() => !Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction);
            }
        }

        /// <summary>
        /// The VIP shop's chosen goods are bought: the money order is made and stays unpaid until the test confirms it.
        /// </summary>
        internal static void BuyFromVipShop(Player me, string goods)
        {
            var shop = UnityEngine.Object.FindObjectOfType<UIVIPShopView>();
            // The toggle that is on must already select the expected goods, since the shop's buy
            // acts on that selection.
            Assert.Equal(goods, shop.m_ItemRoot.GetComponentsInChildren<UIVIPShopItem>().Single(i => i.m_Toggle.isOn).m_Define.Name);
            PayThenConfirm(me, goods, shop.OnClickBuy);
            shop.Close();
        }

        /// <summary>
        /// buy makes a money order of those goods, which gives nothing until the test confirms its payment.
        /// </summary>
        private static void PayThenConfirm(Player me, string goods, Action buy)
        {
            var orders = TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Count);
            buy();
            // Exactly one new order must appear on the server.
            Assert.True(TestHost.Pump(() => TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Count) == orders + 1));
            var order = TestHost.Server.WithState(s => TestHost.Server.Shop.Orders.Values.Last(o => o.UserId == me.UserId));
            Assert.Equal(goods, order.DefineName);
            // Neither the player nor the player's family may become VIP while the order is unpaid.
            Assert.False(TestHost.Pump(() => me.IsValidVip || Singleton<FamilyManager>.Instance.MyFamily?.IsValidVip == true, 300));
            Assert.True(TestHost.Server.ConfirmPayment(order.OrderId));
        }

        [Fact]
        public void AVipBoughtFromTheVipViewIsOpenedOnlyOnceConfirmedThenItsPrivilegeUsedAndItsDailyAndWeeklyGiftsTaken()
        {
            var me = TestHost.EnterGameAsGuest();
            Have(me, 0, 0);
            Assert.False(me.IsValidVip);
            var view = Show<UIVIPView>(UIVIPView.VIEW_NAME);
            var badge = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<UIVIPHint>(true).GetComponent<Image>();
            try
            {
                // Before buying, the first privilege's button reads NotBuyVIP, and taking the
                // daily gift only gives a hint.
                Assert.Equal(Language.NotBuyVIP, view.m_Privileges[0].m_labBtnText.text);
                view.OnClickTakeDayAward();
                Assert.Equal(Language.CanNotBuyVIPHint, TestHost.Hint);

                view.OnClickBuy();
                BuyFromVipShop(me, "PlayerVip30");
                // After confirmation the player is VIP, the daily gift can be taken and its button
                // is enabled, the privilege button reads Use, and the lobby's VIP badge shows.
                Assert.True(TestHost.Pump(() => me.IsValidVip && me.HasVipDailyAward && view.m_btnDayAward.interactable && view.m_Privileges[0].m_labBtnText.text == Language.Use && badge.enabled));
                // Using the first privilege opens the head icon view, which is hidden again so the
                // VIP view stays on top.
                view.m_Privileges[0].OnClick();
                Assert.True(UIViewManager.ViewIsShow(UISetHeadIconView.VIEW_NAME));
                UIViewManager.HidView(UISetHeadIconView.VIEW_NAME);

                view.OnClickTakeDayAward();
                // The daily gift adds 10 diamonds to the 0 set by Have and opens the award view.
                Assert.True(TestHost.Pump(() => me.Diamond == 10 && !me.HasVipDailyAward && UIViewManager.ViewIsShow(UIAwardView.VIEW_NAME)));
                Assert.False(view.m_btnDayAward.interactable);
                view.OnClickTakeDayAward();
                // A second claim that day is refused with error 1104's text, and the diamonds stay
                // at 10.
                Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(1104)));
                Assert.Equal(10, me.Diamond);

                var bombs = me.GetPropsRecord("ZhaDanProps")?.Count ?? 0;
                view.OnClickTakeWeekAward();
                // The weekly gift adds one ZhaDanProps, and with both gifts taken the badge turns
                // off.
                Assert.True(TestHost.Pump(() => me.GetPropsRecord("ZhaDanProps")?.Count == bombs + 1 && !me.HasVipWeeklyAward && !badge.enabled));
            }
            finally
            {
                UIViewManager.HidView(UIAwardView.VIEW_NAME);
                view.Close();
                EndVip(me);
            }
        }

        /// <summary>
        /// The VIP runs out (on the server and in the client's copy), as other tests expect of the shared player.
        /// </summary>
        private static void EndVip(Player me)
        {
            // The server's timestamp is set inside WithState, and the client's copy is set
            // directly as well, since nothing here waits for a sync.
            TestHost.Server.WithState(s => s.FindPlayer(me.UserId).VipExpiredTimestamp = 0);
            me.VipExpiredTimestamp = 0;
        }

        /// <summary>
        /// Runs body with the live config's control switch of that name on (the client asks for the config anew), then
        /// puts the switches back.
        /// </summary>
        private static void WithSwitch(string name, Action body)
        {
            var live = Singleton<LiveController>.Instance;
            var switches = TestHost.Server.ClientConfig.ControlSwitches;
            // The new dictionary holds only this switch, so every other control switch is absent
            // while body runs.
            TestHost.Server.ClientConfig.ControlSwitches = new System.Collections.Generic.Dictionary<string, bool> { [name] = true };
            try
            {
                live.Request();
                // The client's config is asked for again, and body runs only once the switch shows
                // on the client.
                Assert.True(TestHost.Pump(() => live.ClientConfig.GetControlSwitchState(name)));
                body();
            }
            finally
            {
                // The original dictionary object is put back, and the client asks again, so later
                // tests see the old switches.
                TestHost.Server.ClientConfig.ControlSwitches = switches;
                live.Request();
                TestHost.Pump(() => !live.ClientConfig.GetControlSwitchState(name));
            }
        }

        [Fact]
        public void TheRenewHintShowsUntilTheRenewViewIsOpenedThatDayAndItsRenewalIsGivenOnlyOnceConfirmed()
        {
            var me = TestHost.EnterGameAsGuest();
            Assert.False(me.IsValidVip);
            var badge = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<UIVIPRenewHint>(true).GetComponent<Image>();
            try
            {
                WithSwitch("VIPRenewBtn", () =>
                {
                    // With the switch on but no hint added yet, the renew badge stays off for the
                    // whole wait.
                    Assert.False(TestHost.Pump(() => badge.enabled, 300));
                    TestHost.Server.AddHint(me.UserId, HintType.PlayerVipRenew);
                    // The server's PlayerVipRenew hint makes today a renew day and shows the
                    // badge.
                    Assert.True(TestHost.Pump(() => Main.InVIPRenewDay() && badge.enabled));

                    Main.ShowVIPRenew();
                    var view = UnityEngine.Object.FindObjectOfType<UIVIPRenewView>();
                    Assert.True(TestHost.Pump(() => !badge.enabled));
                    // Opening the renew view turns the badge off, and it stays off for the wait of
                    // 300.
                    Assert.False(TestHost.Pump(() => badge.enabled, 300));
                    PayThenConfirm(me, "PlayerVipRenew30", view.OnClickBuy);
                    // The renewal makes the player VIP and closes the renew view.
                    Assert.True(TestHost.Pump(() => me.IsValidVip && !UIViewManager.ViewIsShow(UIVIPRenewView.VIEW_NAME)));
                });
            }
            finally
            {
                UIViewManager.HidView(UIVIPRenewView.VIEW_NAME);
                EndVip(me);
            }
        }

        [Fact]
        public void TheFirstPayHintShowsOnTheDaysPackUntilTheFirstPayViewIsOpenedAndThePackIsGivenOnlyOnceConfirmed()
        {
            var me = TestHost.EnterGameAsGuest();
            // FinishGuide reports 0, and the client then records that the guide was finished on
            // day 1.
            Assert.Equal(0, PlayerController.Instance.FinishGuide());
            Assert.True(TestHost.Pump(() => me.FinishGuideForDay == 1));
            var badge = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<UIVIPFirstPayHint>(true).GetComponent<Image>();
            try
            {
                // The first-pay badge stays off while its switch is off, even after the guide is
                // finished.
                Assert.False(TestHost.Pump(() => badge.enabled, 300));
                WithSwitch("VIPFirstPayBtn", () =>
                {
                    Assert.True(TestHost.Pump(() => Main.InVIPFirstPayDay() && badge.enabled));
                    Main.ShowVIPFirstPay();
                    var view = UnityEngine.Object.FindObjectOfType<UIFirstPayView>();
                    Assert.True(TestHost.Pump(() => !badge.enabled));
                    var packs = view.m_ItemRoot.GetComponentsInChildren<UIFirstPayItem>();
                    // The first pack, FirstPayDay1, is the one selected, and the second pack's
                    // toggle is off.
                    Assert.Equal(("FirstPayDay1", false), (packs.Single(p => p.m_Toggle.isOn).m_Define.Name, packs[1].m_Toggle.isOn));
                    var diamonds = me.Diamond;
                    PayThenConfirm(me, "FirstPayDay1", view.OnClickBuy);
                    // The pack adds 60 diamonds and closes the first-pay view.
                    Assert.True(TestHost.Pump(() => me.Diamond == diamonds + 60 && !UIViewManager.ViewIsShow(UIFirstPayView.VIEW_NAME)));
                });
            }
            finally
            {
                UIViewManager.HidView(UIFirstPayView.VIEW_NAME);
            }
        }

        [Fact]
        public void PowerIsBoughtForDiamondsFromTheBuyPowerViewWhichStaysOpenWhenTheyAreShort()
        {
            var me = TestHost.EnterGameAsGuest();
            Have(me, 0, 10);
            var power = me.Power;
            var view = Show<UIBuyPowerView>(UIBuyPowerView.VIEW_NAME);
            // The view offers 5 power for 10 diamonds, which Have has just given.
            Assert.Equal(("10", "5"), (view.m_labPrice.text, view.m_labAmount.text));
            view.OnClickOK();
            // A successful buy closes the view, adds 5 power and takes all 10 diamonds.
            Assert.True(TestHost.Pump(() => me.Power == power + 5 && me.Diamond == 0 && !UIViewManager.ViewIsShow(UIBuyPowerView.VIEW_NAME)));
            Assert.Equal(Language.BuyPowerSucess, TestHost.Hint);

            view = Show<UIBuyPowerView>(UIBuyPowerView.VIEW_NAME);
            view.OnClickOK();
            // With 0 diamonds the buy is refused with error 6's text once the request finishes.
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(6) && !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
            // The refused buy leaves the view open and the power unchanged.
            Assert.True(UIViewManager.ViewIsShow(UIBuyPowerView.VIEW_NAME));
            Assert.Equal(power + 5, me.Power);
            view.Close();
        }
    }
}
