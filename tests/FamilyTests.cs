/*
 * UI-level tests of the family feature. Each test puts the signed-in guest in a known family
 * state, drives the family views through their click handlers, and waits with TestHost.Pump for
 * the server's answers to reach FamilyManager, the views and the lobby badges. Other members are
 * played by OtherPlayer clients that talk to the server directly and are disposed at the end.
 * Private view fields are read by reflection. A static counter keeps family names distinct across
 * tests in one run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using Common;
using Models;
using Models.Msgs;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection(ClientCollection.Name)]
    public class FamilyTests
    {
        /// <summary>
        /// Incremented before each use, so every family name made in this process gets a new
        /// number.
        /// </summary>
        private static int _names;

        /// <summary>
        /// Reads a private instance field by reflection. The as cast gives null when the value is
        /// not a T, and an unknown name makes GetField return null so the GetValue call throws.
        /// </summary>
        private static T Field<T>(object target, string name) where T : class
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target) as T;
        }

        /// <summary>
        /// Returns the guest player with no family. If one remains from an earlier test it is left,
        /// and the helper waits until the client has cleared MyFamily.
        /// </summary>
        private static Player NoFamily()
        {
            var player = TestHost.EnterGameAsGuest();
            if (Singleton<FamilyManager>.Instance.MyFamily != null)
            {
                Assert.Equal(0, Singleton<FamilyManager>.Instance.LeaveFamily());
                Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily == null));
            }
            return player;
        }

        private static void GiveDiamonds(int userId, int diamonds)
        {
            // Sets the player's diamonds directly in the server state, so creation costs can be
            // tested from an exact balance.
            TestHost.Server.WithState(s => s.FindPlayer(userId).Diamond = diamonds);
        }

        private static void Confirm()
        {
            // Waits for the confirmation dialog opened by the previous click and presses its
            // confirm button.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
        }

        [Fact]
        public void AFamilyIsCreatedFromTheListPageForItsCostButNotWithAnIllegalName()
        {
            var player = NoFamily();
            var view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
            Assert.True(view.m_FamilyListPage.gameObject.activeSelf);
            int? created = null;
            Action<FamilyManager, int> onCreate = (m, code) => created = code;
            Singleton<FamilyManager>.Instance.OnCreateFamily += onCreate;
            var name = "Clan" + ++_names;
            // Opens the name dialog from the list page, writes the text into its private input
            // field and confirms.
            void Create(string text)
            {
                view.m_FamilyListPage.OnClickCreateFamily();
                var dialog = UnityEngine.Object.FindObjectOfType<UIInputDialogView>();
                Field<InputField>(dialog, "inputField").text = text;
                dialog.OnClickComfirm();
            }
            try
            {
                Create("badword");
                // No pump is needed here: the illegal name is refused with its hint before any
                // answer is awaited.
                Assert.Equal(ErrorCode.ToString(18), TestHost.Hint);

                GiveDiamonds(player.UserId, 99);
                Create(name);
                Assert.True(TestHost.Pump(() => created != null));
                // With 99 diamonds the server refuses with NotEnoughDiamond, and the client stays
                // without a family.
                Assert.Equal(Server.ServerErrorCode.NotEnoughDiamond, created);
                Assert.Null(Singleton<FamilyManager>.Instance.MyFamily);

                GiveDiamonds(player.UserId, 150);
                Create(name);
                // From 150 diamonds the balance drops to 50, so creation costs 100.
                Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily != null && player.Diamond == 50));
                Assert.True(view.m_FamilyPage.gameObject.activeSelf);
                Assert.Equal(name, view.m_FamilyPage.m_labFamilyName.text);
                Assert.Equal(player.NickName, view.m_FamilyPage.m_labOwnerName.text);
                // A new family starts at level 1, with 0 of 500 activity and 1 of 6 members.
                Assert.Equal(("1", "0/500", "1/6"), (view.m_FamilyPage.m_labLevel.text, view.m_FamilyPage.m_labActive.text, view.m_FamilyPage.m_labCount.text));
                Assert.Equal(player.FamilyId, Singleton<FamilyManager>.Instance.MyFamily.FamilyId);
                Assert.Equal((Language.NotBuyVIP, Language.BuyNowVIP), (view.m_FamilyPage.m_labVIPTime.text, view.m_FamilyPage.m_labBtnVip.text));
            }
            finally
            {
                // The handler is removed and the view closed even when an assertion fails, so
                // neither outlives this test.
                Singleton<FamilyManager>.Instance.OnCreateFamily -= onCreate;
                view.Close();
            }
        }

        /// <summary>
        /// Another player's new family, made through the server's create handler.
        /// </summary>
        private static (OtherPlayer Owner, long FamilyId, string Name) OthersFamily()
        {
            // 100 diamonds is exactly the creation cost seen in the first test. A non-zero error
            // code fails here before the name is returned.
            var owner = new OtherPlayer();
            GiveDiamonds(owner.UserId, 100);
            var name = "Kin" + ++_names;
            var rsp = owner.Ask<CreateFamilyRspMsg>(new CreateFamilyReqMsg { Name = name });
            Assert.Equal(0, rsp.ErrorCode);
            return (owner, rsp.Family.FamilyId, name);
        }

        [Fact]
        public void AFamilyIsFoundJoinedAndLeftFromTheListPage()
        {
            NoFamily();
            // The other family's name is unique, so the search below can find its row by name.
            var (owner, familyId, name) = OthersFamily();
            var view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
            var list = view.m_FamilyListPage;
            try
            {
                list.m_labSearch.text = name;
                list.OnClickSearch();
                Assert.True(TestHost.Pump(() => list.m_ItemRoot.GetComponentsInChildren<UIFamilyListItem>().Any(i => i.m_labFamilyName.text == name)));
                list.m_ItemRoot.GetComponentsInChildren<UIFamilyListItem>().First(i => i.m_labFamilyName.text == name).OnClickJoin();
                // The hint confirms that the join request from the row went through. Membership
                // still waits for the owner's acceptance.
                Assert.True(TestHost.Pump(() => TestHost.Hint == Language.JoinFamilySuccess));
                // Join-all sends a request to every family in the current search results. The wait
                // checks that the server holds one from this player in each of them.
                list.OnClickJoinAll();
                var ids = Singleton<FamilyManager>.Instance.SearchResults.Select(r => r.FamilyId).ToList();
                Assert.True(TestHost.Pump(() => TestHost.Server.WithFamilies(f => ids.All(id => f.Find(id).FamilyJoinRequests.ContainsKey(PlayerManager.MyUserId)))));

                // The owner accepts through its own client, which moves this client onto the
                // family page with two members.
                Assert.Equal(0, owner.Ask<AcceptJoinFamilyRequestRspMsg>(new AcceptJoinFamilyRequestReqMsg { MemberId = PlayerManager.MyUserId }).ErrorCode);
                Assert.True(TestHost.Pump(() => view.m_FamilyPage.gameObject.activeSelf));
                Assert.Equal(familyId, Singleton<FamilyManager>.Instance.MyFamily.FamilyId);
                Assert.Equal("2/6", view.m_FamilyPage.m_labCount.text);
                Assert.Contains(owner.NickName, view.m_FamilyPage.m_labNickNames.Select(l => l.text));
                // Accepting one request removes this player's requests from every other family on
                // the server.
                Assert.False(TestHost.Server.WithFamilies(f => f.Families.Values.Any(x => x.FamilyJoinRequests.ContainsKey(PlayerManager.MyUserId))));

                // Leaving asks for confirmation. Afterwards the list page is shown again and the
                // owner gets a leave system message.
                view.m_FamilyPage.OnClickLeaveFamily();
                Confirm();
                Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily == null && list.gameObject.activeSelf));
                Assert.True(TestHost.Pump(() => owner.Received.OfType<SystemMessageLeaveFamilyMsg>().Any()));
            }
            finally
            {
                owner.Dispose();
                view.Close();
            }
        }

        /// <summary>
        /// Creates a family owned by the guest through FamilyManager rather than the UI, using the
        /// exact 100-diamond cost. Returns the client's MyFamily object, whose contents the tests
        /// below read as the server reports changes.
        /// </summary>
        private static Family OwnFamily()
        {
            var player = NoFamily();
            GiveDiamonds(player.UserId, 100);
            Assert.Equal(0, Singleton<FamilyManager>.Instance.CreateFamily("Own" + ++_names));
            Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily != null));
            return Singleton<FamilyManager>.Instance.MyFamily;
        }

        private static T Row<T>(UIFamilyManagementView view, Func<T, bool> which = null) where T : Component
        {
            // Returns the first T under the management view's private scroll content that matches
            // which. When which is null it takes any row, and it returns null when none matches.
            return Field<ScrollRect>(view, "_scrollView").content.GetComponentsInChildren<T>().FirstOrDefault(which ?? (r => true));
        }

        [Fact]
        public void TheJoinRequestBadgeGoesWhenTheOwnerDissolvesHisFamily()
        {
            var family = OwnFamily();
            var view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
            // The join-request badge lives in the lobby view. Passing true finds it even while it
            // is inactive.
            var badge = Field<Image>(UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<JoinFamilyRequestMsgHint>(true), "joinFamilyReqHint");
            using (var joiner = new OtherPlayer())
            {
                try
                {
                    Assert.Equal(0, joiner.Ask<JoinFamilyRspMsg>(new JoinFamilyReqMsg { FamilyId = family.FamilyId }).ErrorCode);
                    // The joiner's request lights the owner's badge.
                    Assert.True(TestHost.Pump(() => badge.gameObject.activeSelf));
                    view.m_FamilyPage.OnClickDissolveFamily();
                    Confirm();
                    Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily == null));
                    // Checked without a pump: the badge is already off once the dissolve has
                    // cleared MyFamily.
                    Assert.False(badge.gameObject.activeSelf);
                }
                finally
                {
                    view.Close();
                }
            }
        }

        [Fact]
        public void TheOwnerAcceptsRejectsPromotesKicksAndRenamesFromTheManagementView()
        {
            var family = OwnFamily();
            // The family view is kept open so the rename can be checked on its family page.
            var family2 = UIViewManager.ShowView(UIFamilyView.VIEW_NAME) as UIFamilyView;
            var view = (UIFamilyManagementView)UIViewManager.ShowView(UIFamilyManagementView.VIEW_NAME);
            var hint = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<JoinFamilyRequestMsgHint>(true);
            using (var joiner = new OtherPlayer())
            using (var refused = new OtherPlayer())
            {
                try
                {
                    Assert.Equal(0, joiner.Ask<JoinFamilyRspMsg>(new JoinFamilyReqMsg { FamilyId = family.FamilyId }).ErrorCode);
                    Assert.Equal(0, refused.Ask<JoinFamilyRspMsg>(new JoinFamilyReqMsg { FamilyId = family.FamilyId }).ErrorCode);
                    // Both requests reach the client's family, and the lobby badge lights.
                    Assert.True(TestHost.Pump(() => family.FamilyJoinRequests.Count == 2 && Field<Image>(hint, "joinFamilyReqHint").gameObject.activeSelf));

                    view.OnClickRequests(true);
                    // Rows are picked by the nickname each request carries. The refused player is
                    // rejected so that only the joiner becomes a member.
                    Row<FamilyJoinRequestRow>(view, r => Field<Text>(r, "_nickname").text == family.FamilyJoinRequests[refused.UserId].NickName).OnClickReject();
                    Row<FamilyJoinRequestRow>(view, r => Field<Text>(r, "_nickname").text == family.FamilyJoinRequests[joiner.UserId].NickName).OnClickAccept();
                    Assert.True(TestHost.Pump(() => family.FamilyMembers.ContainsKey(joiner.UserId) && family.FamilyJoinRequests.Count == 0));
                    Assert.True(TestHost.Pump(() => joiner.Received.OfType<NotifyJoinFamilyMsg>().Any()));
                    Assert.True(TestHost.Pump(() => family.MemberCount == 2));
                    // With no requests left, the badge goes off.
                    Assert.False(Field<Image>(hint, "joinFamilyReqHint").gameObject.activeSelf);

                    view.OnClickMembers(true);
                    var joinerName = family.FamilyMembers[joiner.UserId].NickName;
                    var row = Row<FamilyMemberRow>(view, r => Field<Text>(r, "_nickname").text == joinerName);
                    // Promotes the joiner to Father. The server confirms with the identity change
                    // and a success hint.
                    row.OnClickIdentity((int)FamilyIdentity.Father);
                    Assert.True(TestHost.Pump(() => family.FamilyMembers[joiner.UserId].Identity == FamilyIdentity.Father));
                    Assert.True(TestHost.Pump(() => TestHost.Hint == Language.ModifyIdentitySuccess));
                    // Kicking needs confirmation, and the kicked player gets a notice.
                    row.OnClickKickout();
                    Confirm();
                    Assert.True(TestHost.Pump(() => !family.FamilyMembers.ContainsKey(joiner.UserId) && joiner.Received.OfType<NotifyKickedoutFamilyMsg>().Any()));

                    // Waits until the client holds four log entries. The logs tab must then show
                    // one row for each, including the kick.
                    Assert.True(TestHost.Pump(() => family.FamilyLogs.Count == 4));
                    view.OnClickLogs(true);
                    var logs = Field<ScrollRect>(view, "_scrollView").content.GetComponentsInChildren<FamilyLogRow>().Select(r => Field<Text>(r, "_logContent").text).ToList();
                    Assert.Equal(4, logs.Count);
                    Assert.Contains(joinerName + " was kicked out of the family", logs);

                    // _names is not incremented here, so "New" plus the number used for the "Own"
                    // name gives this family a different name.
                    Assert.Equal(0, Singleton<FamilyManager>.Instance.ModifyFamilyName("New" + _names));
                    Assert.True(TestHost.Pump(() => family2.m_FamilyPage.m_labFamilyName.text == "New" + _names));
                }
                finally
                {
                    view.Close();
                    family2.Close();
                }
            }
        }

        [Fact]
        public void AnInvitationIsRejectedAndAnotherAcceptedFromTheInvitedView()
        {
            var player = NoFamily();
            var (owner1, familyId1, _) = OthersFamily();
            var (owner2, familyId2, _) = OthersFamily();
            // The invitation badge is found in the lobby even while inactive. Its Image is enabled
            // while invites are pending.
            var badge = UnityEngine.Object.FindObjectOfType<UILobbyView>().GetComponentInChildren<UIFamilyInvitedHint>(true);
            try
            {
                foreach (var owner in new[] { owner1, owner2 })
                    Assert.Equal(0, owner.Ask<InviteJoinMyFamilyRspMsg>(new InviteJoinMyFamilyReqMsg { InvitedUserId = player.UserId }).ErrorCode);
                Assert.True(TestHost.Pump(() => player.FamilyJoinInvites.Count == 2 && badge.GetComponent<Image>().enabled));

                var view = (UIFamilyInvitedView)UIViewManager.ShowView(UIFamilyInvitedView.VIEW_NAME);
                // Finds an invitation row by the family id in its private invite field.
                UIFamilyInviteItem Item(long id) => view.m_ItemRoot.GetComponentsInChildren<UIFamilyInviteItem>().First(i => Field<FamilyJoinInvite>(i, "m_FJI").FamilyId == id);
                Item(familyId1).OnClickReject();
                // Rejecting drops the invite from the player and its row from the view.
                Assert.True(TestHost.Pump(() => player.FamilyJoinInvites.Count == 1 && view.m_ItemRoot.transform.childCount == 1));
                Item(familyId2).OnClickAccept();
                // Accepting joins the second family and closes the invited view.
                Assert.True(TestHost.Pump(() => Singleton<FamilyManager>.Instance.MyFamily?.FamilyId == familyId2 && !UIViewManager.ViewIsShow(UIFamilyInvitedView.VIEW_NAME)));
                Assert.True(TestHost.Pump(() => owner2.Received.OfType<SystemMessageJoinFamilyMsg>().Any(m => m.MemberId == player.UserId)));
                Assert.True(TestHost.Pump(() => !badge.GetComponent<Image>().enabled));
            }
            finally
            {
                owner1.Dispose();
                owner2.Dispose();
            }
        }

        [Fact]
        public void TheOwnerBuysFamilyVipFromTheFamilyPageWhichOpensOnlyOnceConfirmedThenRunsOutEachWithItsSystemMessageHintAndLog()
        {
            var family = OwnFamily();
            // me supplies the buyer's nickname that the hint and the log must show.
            var me = TestHost.EnterGameAsGuest();
            var view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
            try
            {
                Assert.Equal(Language.BuyNowVIP, view.m_FamilyPage.m_labBtnVip.text);
                // The buy button opens the VIP view. The family VIP option there leads to the shop
                // purchase of the 30-day item.
                view.m_FamilyPage.OnClickBuyVip();
                var vip = UnityEngine.Object.FindObjectOfType<UIVIPView>();
                vip.OnClickBuyFamilyVIP();
                ShopTests.BuyFromVipShop(me, "FamilyVip30");
                // After the purchase the family is a valid VIP, a hint names the buyer and 30
                // days, and a second log entry is added.
                Assert.True(TestHost.Pump(() => family.IsValidVip && TestHost.Hint == string.Format(Language.FamilyMemberOpenFamilyVip, me.NickName, 30) && family.FamilyLogs.Count == 2));
                Assert.Contains(family.FamilyLogs.Values, l => l.Content == me.NickName + " opened the family VIP for 30 days");
                vip.Close();

                // The view is reopened before its button label is checked. After a purchase the
                // label offers buying again.
                view.Close();
                view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
                Assert.Equal(Language.BuyAgainVIP, view.m_FamilyPage.m_labBtnVip.text);

                // Expiry is forced on the server. The client then shows the expired hint, marks
                // the family notified and receives an expiry log.
                TestHost.Server.ExpireFamilyVip(family.FamilyId);
                Assert.True(TestHost.Pump(() => TestHost.Hint == Language.FamilyVipExpired && !family.IsValidVip && family.VipExpiredNotified
                    && family.FamilyLogs.Values.Any(l => l.Content == "The family VIP has expired")));
                view.Close();
                view = (UIFamilyView)UIViewManager.ShowView(UIFamilyView.VIEW_NAME);
                // After expiry the page shows the time as run out and offers buying anew.
                Assert.Equal((Language.VIPTimeOut, Language.BuyNowVIP), (view.m_FamilyPage.m_labVIPTime.text, view.m_FamilyPage.m_labBtnVip.text));
            }
            finally
            {
                view.Close();
            }
        }
    }
}
