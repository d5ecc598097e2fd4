/*
 * Drives room and matchmaking flows through the client's own views and checks the results in
 * RoomManager and FightMatchManager. Each test enters the game as a guest through TestHost, calls
 * view click handlers directly, and waits with TestHost.Pump, because replies are only handled
 * while frames run. OtherPlayer acts as a second client that creates, joins, invites, readies and
 * leaves over raw request messages. The managers are singletons shared by every test, so handlers
 * added to their events are removed in finally blocks, and Dispose clears any room or match left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using Common;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rooms and matching, run from the fight-mode and room screens.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class RoomTests : IDisposable
    {
        /// <summary>
        /// A failed test leaves no room or match behind for the next one.
        /// </summary>
        public void Dispose()
        {
            // The && short-circuits, so LeaveRoom is only called when a room exists, and the wait
            // happens only when it returns 0. Pump's result is ignored, so a timeout here does not
            // fail the test, but engine exceptions still do.
            if (RoomManager.Instance.Room != null && RoomManager.Instance.LeaveRoom() == 0)
                TestHost.Pump(() => RoomManager.Instance.Room == null);
            // Runs after the room is cleared, with the same rule: the wait happens only when
            // StopMatch returns 0.
            if (FightMatchManager.Instance.Round != null && FightMatchManager.Instance.StopMatch() == 0)
                TestHost.Pump(() => FightMatchManager.Instance.Round == null);
        }

        /// <summary>
        /// Makes a room from the fight-mode view and waits for the room view.
        /// </summary>
        private static UIRoomView MakeRoom(Action<UIChooseFightModeView> click)
        {
            var choose = ShowChooseFightMode();
            click(choose);
            // Both the room view and the room must appear within Pump's default 10 seconds, or the
            // assertion fails.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME) && RoomManager.Instance.Room != null));
            choose.Close();
            // Looked up by type, so this returns whichever UIRoomView the engine finds first.
            return UnityEngine.Object.FindObjectOfType<UIRoomView>();
        }

        private static UIChooseFightModeView ShowChooseFightMode()
        {
            return (UIChooseFightModeView)UIViewManager.ShowView(UIChooseFightModeView.VIEW_NAME);
        }

        private static void LeaveRoom(UIRoomView view)
        {
            view.OnClickClose();
            // Leaving counts as done only once the room is cleared and the view is hidden.
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room == null && !UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
        }

        [Fact]
        public void AFriendRoomIsJoinedReadiedStartedKickedAndLeft()
        {
            var me = TestHost.EnterGameAsGuest();
            var view = MakeRoom(choose => choose.OnClickRoom());
            var rooms = RoomManager.Instance;
            // The room button makes a Solo room on RoomSolo, owned by the guest who clicked it.
            Assert.Equal(("Solo", "RoomSolo", me.UserId), (rooms.Room.SchemeName, rooms.Room.MapName, rooms.Room.Owner.UserId));
            Assert.Equal(Language.Start, view.m_labStart.text);
            // Nullable, so "not raised yet" is distinct from a result code of 0.
            int? started = null;
            Action<RoomManager, int> onStart = (sender, code) => started = code;
            rooms.OnStartFight += onStart;
            try
            {
                view.OnClickStart();
                Assert.True(TestHost.Pump(() => started != null));
                // Starting with no other member still raises OnStartFight and shows the text for
                // code 1307.
                Assert.Equal(ErrorCode.ToString(1307), TestHost.Hint);

                using var other = new OtherPlayer("room-guest");
                other.Send(new JoinRoomReqMsg { RoomId = rooms.Room.Id, Union = -1, Index = -1 });
                // The ?. covers the time before the join is handled and the member does not yet
                // exist.
                Assert.True(TestHost.Pump(() => rooms.Room.GetMemberByUserId(other.UserId)?.State == RoomMemberState.NotReady));
                // Empty seats have no m_Member, so the lookup must tolerate null.
                var seat = view.m_Pages[0].m_Members.Single(m => m.m_Member?.UserId == other.UserId);
                Assert.True(seat.m_btnKick.gameObject.activeSelf);

                // With a member joined, a new scheme asks first; cancelled, the room keeps its scheme.
                view.m_SchemToggles[1].isOn = true;
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
                UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickCancel();
                Assert.True(view.m_SchemToggles[0].isOn && !view.m_SchemToggles[1].isOn);
                // Pump returns false when its 500 ms run out, so this asserts that, for that half
                // second, neither a waiting view nor a rebuild notice reached the other player.
                Assert.False(TestHost.Pump(() => UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME) || other.Received.OfType<NotifyRebuildRoomMsg>().Any(), 500));
                other.Send(new MakeRoomMemberReadyReqMsg());
                Assert.True(TestHost.Pump(() => rooms.Room.GetMemberByUserId(other.UserId).State == RoomMemberState.Ready));

                // Reset so that only the second start's result is checked, which must be 0 now
                // that the member is ready.
                started = null;
                view.OnClickStart();
                Assert.True(TestHost.Pump(() => started == 0));

                seat.OnClickKick();
                Assert.True(TestHost.Pump(() => rooms.Room.GetMemberByUserId(other.UserId) == null && other.Received.OfType<NotifyLeaveRoomMsg>().Any()));
                // After the kick, only the owner is left in the room.
                Assert.Equal(1, rooms.Room.JoinedMemberCount);
                // The freed seat switches from kick to invite after a frame, so this waits instead
                // of checking once.
                Assert.True(TestHost.Pump(() => seat.m_btnInvite.gameObject.activeSelf));
                seat.OnClickInvite();
                Assert.True(UIViewManager.ViewIsShow(UIFriendView.VIEW_NAME));
                UIViewManager.HidView(UIFriendView.VIEW_NAME);
            }
            finally
            {
                // Unsubscribed before leaving, so the shared manager keeps no handler that writes
                // to this test's local.
                rooms.OnStartFight -= onStart;
                LeaveRoom(view);
            }
        }

        [Fact]
        public void MatchingStartsStopsAndFailsWithItsNotices()
        {
            TestHost.EnterGameAsGuest();
            var match = FightMatchManager.Instance;
            var notices = new List<string>();
            Action<FightMatchManager> onStop = m => notices.Add("stop"), onFail = m => notices.Add("fail");
            match.OnNotifyStopMatch += onStop;
            match.OnNotifyMatchFail += onFail;
            try
            {
                // With no match running, stopping shows the text for code 1310. The return value
                // is not checked.
                match.StopMatch();
                Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(1310)));

                var choose = ShowChooseFightMode();
                choose.OnClickQuick();
                Assert.True(TestHost.Pump(() => match.Round != null));
                // A quick match from the chooser runs on the FunSolo map.
                Assert.Equal("FunSolo", match.Round.MapName);
                match.StopMatch();
                // The stop notice arrives through OnNotifyStopMatch, which adds "stop" to the
                // list.
                Assert.True(TestHost.Pump(() => match.Round == null && notices.Contains("stop")));
                choose.Close();

                // A fun room matches as a whole; its owner leaving ends the match in a fail.
                var view = MakeRoom(c => c.OnClickFun());
                // A fun room uses the Match scheme, and its start button reads StartMatch.
                Assert.Equal(("Match", Language.StartMatch), (RoomManager.Instance.Room.SchemeName, view.m_labStart.text));
                view.OnClickStart();
                Assert.True(TestHost.Pump(() => match.Round != null));
                LeaveRoom(view);
                // When the owner leaves while the room is matching, the round ends through
                // OnNotifyMatchFail rather than a stop.
                Assert.True(TestHost.Pump(() => match.Round == null && notices.Contains("fail")));
                Assert.Equal(Language.MatchFail, TestHost.Hint);
            }
            finally
            {
                match.OnNotifyStopMatch -= onStop;
                match.OnNotifyMatchFail -= onFail;
            }
        }

        [Fact]
        public void EachSchemeToggleRebuildsTheRoomWithAMapOfThatSchemeUnderEachPropsOption()
        {
            TestHost.EnterGameAsGuest();
            var rooms = RoomManager.Instance;
            var view = MakeRoom(choose => choose.OnClickRoom());
            // The order must follow PropsModeOption, because the index is cast at the check below.
            // For example, index 1 calls OnClickNoneProps and expects PropsModeOption 1 with
            // IsPropsMode false.
            var options = new Action<bool>[] { view.OnClickHaveProps, view.OnClickNoneProps, view.OnClickRandomProps };
            var schemes = new Action<bool>[] { view.OnClickSoloToggle, view.OnClick1V1Toggle, view.OnClick2V2Toggle, view.OnClick3V3Toggle };
            try
            {
                for (var option = 0; option < options.Length; option++)
                {
                    options[option](true);
                    // Waits until the waiting view is gone and the toggle is on, so each rebuild
                    // finishes before the next click. Three options times four schemes give twelve
                    // rebuilds.
                    Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME) && view.m_ToolsOptionToggles[option].isOn));
                    for (var scheme = 0; scheme < schemes.Length; scheme++)
                    {
                        schemes[scheme](true);
                        Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME) && view.m_SchemToggles[scheme].isOn));
                        var room = rooms.Room;
                        // Each scheme toggle's GameObject name must equal the RoomScheme of the
                        // rebuilt map.
                        Assert.Equal((view.m_SchemToggles[scheme].name, GameMode.Room, (PropsModeOption)option), (room.Map.RoomScheme, room.Map.GameMode, room.Option.PropsModeOption));
                        // No IsPropsMode value is asserted for index 2.
                        if (option < 2)
                            Assert.Equal(option == 0, room.Map.IsPropsMode);
                        Assert.True(view.m_Pages[scheme].gameObject.activeSelf);
                        // The 3V3 toggle shows only with props.
                        Assert.Equal(option == 0, view.m_SchemToggles[3].gameObject.activeSelf);
                    }
                }
            }
            finally
            {
                LeaveRoom(view);
            }
        }

        [Fact]
        public void AGuestLeftOwningTheRoomMayPickItsBoard()
        {
            var me = TestHost.EnterGameAsGuest();
            var rooms = RoomManager.Instance;
            using var other = new OtherPlayer("room-owner");
            // The other player creates a Solo room and invites the guest. The invitation shows as
            // a confirm dialog.
            other.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
            other.Send(new InviteRoomReqMsg { InvitedUserId = me.UserId, Union = -1, Index = -1 });
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME) && rooms.Room != null));
            var view = UnityEngine.Object.FindObjectOfType<UIRoomView>();
            // As a non-owner, the guest has no unlocked grid range.
            Assert.Null(rooms.UnlockedLineGridRange);

            other.Send(new LeaveRoomReqMsg());
            // When the owner leaves, ownership passes to the guest, which sets the range and
            // enables the map button.
            Assert.True(TestHost.Pump(() => rooms.Room?.Owner?.UserId == me.UserId));
            Assert.NotNull(rooms.UnlockedLineGridRange);
            Assert.True(view.m_btnMap.interactable);
            LeaveRoom(view);
        }

        [Fact]
        public void InvitationsAreDeclinedOrTakenSeatsMovedTheRoomRebuiltABoardPickedAndTheRoomRestored()
        {
            var me = TestHost.EnterGameAsGuest();
            var rooms = RoomManager.Instance;
            using (var other = new OtherPlayer("room-host"))
            {
                other.Send(new AddRoomReqMsg { SchemeName = "Solo", MapName = "RoomSolo", Option = new RoomOption() });
                other.Send(new InviteRoomReqMsg { InvitedUserId = me.UserId, Union = -1, Index = -1 });
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
                // Declining the dialog sends a rejection notice back to the inviter.
                UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickCancel();
                Assert.True(TestHost.Pump(() => other.Received.OfType<NotifyRejectedInviteByRoomMsg>().Any()));

                // This time the invitation names union 3, seat 0, which is where the guest is
                // expected to land.
                other.Send(new InviteRoomReqMsg { InvitedUserId = me.UserId, Union = 3, Index = 0 });
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow("UIConfirmDialogView")));
                UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
                Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME) && rooms.Room != null));
                var guestView = UnityEngine.Object.FindObjectOfType<UIRoomView>();
                // The guest is not the owner, so the start button reads Ready.
                Assert.Equal((3, other.UserId, Language.Ready), (rooms.Room.GetMemberByUserId(me.UserId).Team.Union, rooms.Room.Owner.UserId, guestView.m_labStart.text));
                guestView.OnClickStart();
                // Pressing it readies the guest, and the label turns to Cancel.
                Assert.True(TestHost.Pump(() => guestView.m_labStart.text == Language.Cancel));
                // Moves the guest's seat to union 4 without going through the view.
                rooms.MoveTo(4, 0);
                Assert.True(TestHost.Pump(() => rooms.Room.GetMemberByUserId(me.UserId).Team.Union == 4));
                // Leaves before the using block ends, so the room is gone before the other player
                // is disposed.
                LeaveRoom(guestView);
            }

            var view = MakeRoom(choose => choose.OnClickRoom());
            view.OnClick1V1Toggle(true);
            Assert.True(TestHost.Pump(() => rooms.Room.SchemeName == "1V1" && view.m_Pages[1].gameObject.activeSelf));
            int? selected = null;
            Action<RoomManager, int> onSelected = (sender, code) => selected = code;
            rooms.OnSelectLineGridFile += onSelected;
            rooms.SelectLineGridFile("Grid2");
            // Selecting Grid2 right after switching to 1V1 answers 1312 through
            // OnSelectLineGridFile.
            Assert.True(TestHost.Pump(() => selected == 1312));
            rooms.OnSelectLineGridFile -= onSelected;
            view.OnClickGrid();
            var grids = UnityEngine.Object.FindObjectOfType<UISelectMapGridView>();
            // Dropdown index 1 is the entry expected to select Grid1, as checked below.
            grids.m_ddMaps.value = 1;
            grids.OnClickOK();
            Assert.True(TestHost.Pump(() => rooms.Room.LineGridFile == "Grid1" && !UIViewManager.ViewIsShow(UISelectMapGridView.VIEW_NAME)));

            // Kept so the test can confirm that a new room object replaces it.
            var before = rooms.Room;
            // Entering the game again, as a reconnect does, restores the room the server kept.
            var players = Singleton<AppCore.Controllers.PlayerController>.Instance;
            // EnterGame returns 0 here, and the server sends back the room it kept.
            Assert.Equal(0, players.EnterGame(players.ServerName));
            Assert.True(TestHost.Pump(() => rooms.Room != before && UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
            // The restored room keeps both the 1V1 scheme and the grid picked above.
            Assert.Equal(("1V1", "Grid1"), (rooms.Room.SchemeName, rooms.Room.LineGridFile));
            LeaveRoom(UnityEngine.Object.FindObjectOfType<UIRoomView>());
        }
    }
}
