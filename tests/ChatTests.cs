/*
 * Drives the chat user interface the way a user would, by setting private input fields through
 * reflection and calling the views' click handlers. A second connected client, OtherPlayer, sends
 * requests and records what it receives. The test server's state is read or filled through
 * TestHost.Server.WithState. The tests cover world, private, room, family and fight chat, the
 * message board and the per-player send limit. Sent text containing "badword" must come back
 * masked as seven asterisks, both in what others receive and in the sender's own channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppCore;
using Common;
using Models;
using Models.Msgs;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the collection with the other client tests, so these tests never run alongside them
    /// on the shared host, server and singletons.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class ChatTests
    {
        /// <summary>
        /// The chat messages the other player received.
        /// </summary>
        private static List<ChatMessage> Chats(OtherPlayer other) => other.Received.OfType<ReceiveChatMessageMsg>().Select(m => m.Message).ToList();

        /// <summary>
        /// Looks up a non-public instance field declared on the object's runtime type. If no such
        /// field exists, GetField returns null and the call throws; if the field's value is not a
        /// T, the result is null.
        /// </summary>
        private static T Field<T>(object view, string name) where T : class
        {
            return view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view) as T;
        }

        /// <summary>
        /// The chat view the lobby opens on the world channel.
        /// </summary>
        private static UIChatView OpenWorldChat()
        {
            // The lobby's chat button opens the chat view, and FindObjectOfType then picks up that
            // view.
            UnityEngine.Object.FindObjectOfType<UILobbyView>().OnClickChat();
            return UnityEngine.Object.FindObjectOfType<UIChatView>();
        }

        /// <summary>
        /// The chat view a player's info view opens on a private chat with him.
        /// </summary>
        private static UIChatView OpenChatWith(int userId)
        {
            // The info view must be refreshed with the player before its chat button opens a
            // private chat with him.
            var info = (UIPlayerInfoView)UIViewManager.ShowView(UIPlayerInfoView.VIEW_NAME);
            info.Refresh(userId);
            info.OnClickChat();
            return UnityEngine.Object.FindObjectOfType<UIChatView>();
        }

        private static void Send(UIChatView view, string text)
        {
            // Writes into the view's private input field as if the user had typed, then presses
            // send.
            Field<InputField>(view, "_input").text = text;
            view.OnClickSend();
        }

        [Fact]
        public void WorldChatFromTheChatViewReachesEveryoneWithIllegalWordsMasked()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("chat-world");
            var view = OpenWorldChat();

            // Input of only whitespace counts as empty and is answered with a hint, without
            // waiting on the server.
            Send(view, " ");
            Assert.Equal(Language.CantBeEmpty, TestHost.Hint);

            Send(view, "hi badword");
            // Waits for both sides: the other client gets the message, and the sender's own world
            // channel holds it.
            Assert.True(TestHost.Pump(() => Chats(other).Count == 1 && WorldChatChannel.Instance.Messages.Any(m => m.Sender.UserId == me.UserId)));
            // The seven-letter "badword" turns into seven asterisks.
            Assert.Equal(("hi *******", ChatType.World, me.UserId), (Chats(other)[0].Content, Chats(other)[0].ChatType, Chats(other)[0].Sender.UserId));
            Assert.Equal("hi *******", WorldChatChannel.Instance.Messages.Last().Content);
            // A successful send clears the input field and adds rows to the message list.
            Assert.Equal(string.Empty, Field<InputField>(view, "_input").text);
            Assert.True(Field<ScrollRect>(view, "_messageList").content.childCount > 0);
        }

        [Fact]
        public void PrivateChatCountsUnreadUntilTheSessionIsShownAndAnswersAnOfflineReceiver()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("chat-private");
            OpenWorldChat();
            // The other client sends a private message to me. Opening the world chat first means
            // that message is not shown on arrival, so it counts as unread.
            other.Send(new SendChatToPlayerMsg { ReceiverId = me.UserId, Content = "hello" });
            var session = PrivateChatChannel.Instance.GetSession(other.UserId);
            Assert.True(TestHost.Pump(() => session.UnreadMsgCount == 1));
            // Checked as at least 1 because the channel total adds up every session, not just this
            // one.
            Assert.True(PrivateChatChannel.Instance.UnreadMsgCount >= 1);

            var view = OpenChatWith(other.UserId);
            // Showing the session in a view marks its messages as read at once, and the list shows
            // the one received message.
            Assert.Equal(0, session.UnreadMsgCount);
            Assert.Equal(1, Field<ScrollRect>(view, "_messageList").content.childCount);
            Send(view, "hi back");
            Assert.True(TestHost.Pump(() => Chats(other).Count == 1));
            Assert.Equal(("hi back", ChatType.Player), (Chats(other)[0].Content, Chats(other)[0].ChatType));
            // My own reply becomes the session's latest message.
            Assert.Equal("hi back", session.LatestMessage.Content);

            // Aims a friend chat at user id 999999; the send is answered with the hint text for
            // error 901.
            view.SetType(UIChatView.ChatViewType.cvtFriend, 999999);
            Send(view, "anyone?");
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(901)));
        }

        private static void Confirm()
        {
            // Waits until the confirm dialog is shown, then presses its confirm button.
            Assert.True(TestHost.Pump(() => UIViewManager.ViewIsShow(ConfirmDialogView.VIEW_NAME)));
            UnityEngine.Object.FindObjectOfType<ConfirmDialogView>().OnClickComfirm();
        }

        private static List<UIOfflineMessageItem> BoardRows(UIOfflineMessagePage page)
        {
            // Only children that carry a UIOfflineMessageItem count as rows, so the trailing
            // "more" row is left out.
            var root = page.m_ItemRoot.transform;
            return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<UIOfflineMessageItem>()).Where(r => r != null).ToList();
        }

        /// <summary>
        /// Clicks the page's "more" row, the last under its rows, and waits for the answer.
        /// </summary>
        private static void ClickMore(UIOfflineMessagePage page, int userId)
        {
            var root = page.m_ItemRoot.transform;
            // The "more" row must target the player whose board is open.
            var more = root.GetChild(root.childCount - 1).GetComponent<UIOffineMessageMore>();
            Assert.Equal(userId, more.m_UserId);
            more.OnClickMore();
            // Waiting for the waiting view to hide means the next page has been answered and
            // drawn.
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIWaitingView.VIEW_NAME)));
        }

        /// <summary>
        /// The server's board of a player gets more messages than one answer brings, and gives their count.
        /// </summary>
        private static int FillBoard(int userId, OtherPlayer sender)
        {
            // One page holds MaxGetMessageBoardItemCount items, so adding five more needs a second
            // page: with a maximum of 20, 25 items are added.
            var count = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").MaxGetMessageBoardItemCount + 5;
            return TestHost.Server.WithState(s =>
            {
                // The items are written straight into the server's board state, bypassing any send
                // limits.
                var chat = TestHost.Server.ChatState;
                var board = chat.BoardOf(userId);
                for (var i = 0; i < count; i++)
                    board.Add(new MessageBoardItem { Id = chat.NewItemId(), UserId = sender.UserId, NickName = sender.NickName, Content = "note " + i, Time = DateTime.Now });
                return count;
            });
        }

        private static UIOfflineMessagePage OpenBoard(int userId)
        {
            var view = (UIPlayerSpaceView)UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME);
            // The space view must be queried for the player before its offline-message page is
            // opened.
            view.QueryInfo(userId);
            view.OnClickOfflinePage(true);
            return view.m_OfflineMessagePage;
        }

        [Fact]
        public void TheMessageBoardIsWrittenReadPinnedClearedPagedAndLikedFromThePlayerSpace()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("board-" + me.UserId);
            int BoardCount(int userId) => TestHost.Server.WithState(s => TestHost.Server.ChatState.BoardOf(userId).Count);
            // The other client leaves a message on my board, and the server's board count confirms
            // it arrived.
            other.Send(new MessageBoardSendReqMsg { ReceiverId = me.UserId, Content = "hello badword" });
            Assert.True(TestHost.Pump(() => BoardCount(me.UserId) == 1));

            var page = OpenBoard(me.UserId);
            page.m_edtText.text = "my own note";
            page.OnClickSend();
            var board = Singleton<MessageBoard>.Instance;
            // My own note and the other player's message both appear as rows.
            Assert.True(TestHost.Pump(() => BoardRows(page).Count == 2));
            // Newest comes first, and the other player's text is shown masked.
            Assert.Equal(new[] { "my own note", "hello *******" }, board.ReceivedItems.Select(i => i.Content));
            var latest = board.ReceivedItems[0].Id;
            // Loading the board makes the server record the newest item's id as my last read item.
            Assert.True(TestHost.Pump(() => TestHost.Server.WithState(s => TestHost.Server.ChatState.ReadItemIds.TryGetValue(me.UserId, out var read) && read == latest)));

            // Pinning the other player's item moves it to the front of the list and flags it
            // IsTop.
            BoardRows(page).Single(r => r.m_Item.UserId == other.UserId).OnClickTop();
            Assert.True(TestHost.Pump(() => board.ReceivedItems[0].UserId == other.UserId && board.ReceivedItems[0].IsTop));
            BoardRows(page).Single(r => r.m_Item.UserId == me.UserId).OnClickDelete();
            Confirm();
            Assert.True(TestHost.Pump(() => board.ReceivedItems.Count == 1 && BoardRows(page).Count == 1));
            // After clearing all, the page is empty. Asking for more then brings back only the
            // pinned item.
            page.OnClickDeleteAll();
            Confirm();
            Assert.True(TestHost.Pump(() => board.ReceivedItems.Count == 0 && BoardRows(page).Count == 0));
            ClickMore(page, me.UserId);
            Assert.True(BoardRows(page).Count == 1 && board.ReceivedItems.Single().IsTop);
            // The board now holds filled + 1 items. With a maximum of 20 (filled 25), the next
            // pages show 21 rows and then all 26. A further click adds nothing.
            var filled = FillBoard(me.UserId, other);
            ClickMore(page, me.UserId);
            Assert.Equal(filled - 4, BoardRows(page).Count);
            ClickMore(page, me.UserId);
            Assert.Equal(filled + 1, BoardRows(page).Count);
            ClickMore(page, me.UserId);
            Assert.Equal(filled + 1, BoardRows(page).Count);
            // The view is hidden and that is awaited, so the next OpenBoard starts from a fresh
            // page.
            UIViewManager.HidView(UIPlayerSpaceView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIPlayerSpaceView.VIEW_NAME)));

            filled = FillBoard(other.UserId, other);
            page = OpenBoard(other.UserId);
            // Opening the other player's full board shows one page of filled - 5 rows.
            Assert.True(TestHost.Pump(() => BoardRows(page).Count == filled - 5));
            page.m_edtText.text = "hi badword";
            page.OnClickSend();
            // After sending, the input field holds the masked text rather than being cleared.
            Assert.Equal("hi *******", page.m_edtText.text);
            // My message comes first and the row count stays at one page.
            Assert.True(TestHost.Pump(() => BoardRows(page).Count == filled - 5 && BoardRows(page)[0].m_Item.Content == "hi *******"));
            // The client counts messages sent to this player in MessageBoardLimits.
            Assert.Equal(1, me.MessageBoardLimits[other.UserId].SentTimes);
            // The first like marks the item as liked and sets its label to 1. A second like is
            // refused with the MessageBoardCannotLike hint.
            BoardRows(page)[0].OnClickLike();
            Assert.True(TestHost.Pump(() => board.OtherReceivedItems[0].HasLiked && BoardRows(page)[0].m_labLike.text == "1"));
            BoardRows(page)[0].OnClickLike();
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(Server.ChatErrorCode.MessageBoardCannotLike)));
            // Paging the other player's board reaches all filled + 1 items (the filled ones plus
            // mine) and then stops.
            ClickMore(page, other.UserId);
            Assert.Equal(filled + 1, BoardRows(page).Count);
            ClickMore(page, other.UserId);
            Assert.Equal(filled + 1, BoardRows(page).Count);
            UIViewManager.HidView(UIPlayerSpaceView.VIEW_NAME);
            Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIPlayerSpaceView.VIEW_NAME)));
        }

        /// <summary>
        /// A room of mine (its view open) that the other player joined.
        /// </summary>
        private static void MakeRoomWith(OtherPlayer other)
        {
            // AddRoom returns 0 when accepted. The room and its view then appear once the server
            // answers.
            Assert.Equal(0, RoomManager.Instance.AddRoom("Solo", "RoomSolo", new RoomOption()));
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room != null && UIViewManager.ViewIsShow(UIRoomView.VIEW_NAME)));
            // The other client joins by the room's id, and the test waits until the room's member
            // list shows it.
            other.Send(new JoinRoomReqMsg { RoomId = RoomManager.Instance.Room.Id, Union = -1, Index = -1 });
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room.GetMemberByUserId(other.UserId) != null));
        }

        [Fact]
        public void RoomChatFromTheRoomViewDropsABlockedSenderAndIsRefusedOutsideARoom()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("chat-room");
            MakeRoomWith(other);

            // The room view's chat button opens the chat view on the room channel.
            UnityEngine.Object.FindObjectOfType<UIRoomView>().OnClickChat();
            var view = UnityEngine.Object.FindObjectOfType<UIChatView>();
            Send(view, "room badword");
            Assert.True(TestHost.Pump(() => Chats(other).Count == 1 && RoomChatChannel.Instance.Messages.LastOrDefault()?.Sender.UserId == me.UserId));
            Assert.Equal(("room *******", ChatType.Room), (Chats(other)[0].Content, Chats(other)[0].ChatType));

            Singleton<BlockManager>.Instance.AddBlock(other.UserId);
            Assert.True(TestHost.Pump(() => Singleton<BlockManager>.Instance.Blocks.ContainsKey(other.UserId)));
            // While blocked, the other client sends room chat. Its own copy arriving proves the
            // server has sent that message to the room.
            other.Send(new SendChatToRoomMsg { Content = "from a blocked player" });
            Assert.True(TestHost.Pump(() => Chats(other).Count == 2));
            // Waiting until my later "after" message is last in the channel leaves time for the
            // blocked message to arrive first; the blocked one must then be absent.
            Send(view, "after");
            Assert.True(TestHost.Pump(() => RoomChatChannel.Instance.Messages.LastOrDefault()?.Content == "after"));
            Assert.DoesNotContain(RoomChatChannel.Instance.Messages, m => m.Sender.UserId == other.UserId);
            // The block is removed so later tests start with an empty block list.
            Singleton<BlockManager>.Instance.RemoveBlock(other.UserId);

            Assert.Equal(0, RoomManager.Instance.LeaveRoom());
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room == null));
            // Once out of the room, a room send is refused by the server with the NotInRoom hint.
            Send(view, "anyone?");
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(Server.ChatErrorCode.NotInRoom)));
            view.Close();
        }

        /// <summary>
        /// The error code of the SendChatFailMsg that answers a send to the channel.
        /// </summary>
        private static int RefusedCode(IChatChannel channel, string text)
        {
            var failures = new List<int>();
            Action<ChatManager, int> failed = (m, code) => failures.Add(code);
            ChatManager.Instance.OnSendFail += failed;
            // SendMessage returns 0 on this side, and the refusal comes later as exactly one
            // SendFailMsg reported through OnSendFail.
            Assert.Equal(0, channel.SendMessage(text));
            Assert.True(TestHost.Pump(() => failures.Count == 1));
            ChatManager.Instance.OnSendFail -= failed;
            return failures[0];
        }

        [Fact]
        public void FamilyChatReachesTheFamilyAndIsRefusedWithoutOne()
        {
            var me = TestHost.EnterGameAsGuest();
            var family = Singleton<FamilyManager>.Instance;
            // A family left over from an earlier test is left first, so the send below happens
            // without a family.
            if (family.MyFamily != null && family.LeaveFamily() == 0)
                Assert.True(TestHost.Pump(() => family.MyFamily == null));
            Assert.Equal(Server.ChatErrorCode.NotInFamily, RefusedCode(FamilyChatChannel.Instance, "hello family"));

            // The server-side diamond balance is raised so creating a family is affordable.
            TestHost.Server.WithState(s => s.FindPlayer(me.UserId).Diamond = 1000);
            // The family name varies with the user id.
            Assert.Equal(0, family.CreateFamily("Ch" + me.UserId % 100000));
            Assert.True(TestHost.Pump(() => family.MyFamily != null));
            // Family chat is masked like every other channel and appears in the family channel.
            Assert.Equal(0, FamilyChatChannel.Instance.SendMessage("family badword"));
            Assert.True(TestHost.Pump(() => FamilyChatChannel.Instance.Messages.LastOrDefault()?.Content == "family *******"));
            Assert.Equal(0, family.LeaveFamily());
            Assert.True(TestHost.Pump(() => family.MyFamily == null));
        }

        [Fact]
        public void FightChatSendsAPhraseAndAnEmojiFromTheFightsChatPanel()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("chat-fight");
            MakeRoomWith(other);
            // The other member gets ready, which lets the room start a fight.
            other.Send(new MakeRoomMemberReadyReqMsg());
            Assert.True(TestHost.Pump(() => RoomManager.Instance.Room.GetMemberByUserId(other.UserId).State == RoomMemberState.Ready));
            var before = FightManager.Instance.Controller;
            Assert.Equal(0, RoomManager.Instance.StartFight());
            // A new fight controller that differs from the one captured earlier shows that this
            // fight started.
            Assert.True(TestHost.Pump(() => FightManager.Instance.Controller != before && UIViewManager.ViewIsShow(LinePVPFightView.VIEW_NAME)));
            // The fight view's chat panel, started once its fight is ready.
            var controller = FightManager.Instance.Controller;
            // The chat panel is only set up once the fight reaches RelaxedBattlingState.
            Assert.True(TestHost.Pump(() => controller.StateId == PVPFightStateId.RelaxedBattlingState));
            // The field is private to BasePvpFightView. Reflection on the derived view type does
            // not return private fields of a base class, so the base type is used here instead of
            // Field.
            var panel = (FightChatPnl)typeof(BasePvpFightView).GetField("fightChatPnl", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(UnityEngine.Object.FindObjectOfType<LinePVPFightView>());
            var hint = Field<UnityEngine.GameObject>(Field<FightChatThumbFrame>(panel, "_fightChatThumbFrame"), "hint");

            // Phrase 0 is sent as "Good game!", and its row appears in the panel's message list.
            Field<ChatPhrasesSelector>(panel, "chatPhrasesSelector").OnClickPhrase(0);
            var messages = Field<ScrollRect>(panel, "msgScrollView").content;
            Assert.True(TestHost.Pump(() => Chats(other).Count == 1 && messages.childCount == 1));
            // The thumb frame's hint object must stay inactive.
            Assert.False(hint.activeSelf);
            Assert.Equal(("Good game!", ChatType.Fight), (Chats(other)[0].Content, Chats(other)[0].ChatType));
            // The row joins the nickname and the text with non-breaking spaces, which also replace
            // the spaces inside the text.
            Assert.Equal(me.NickName + "\u00A0:\u00A0Good\u00A0game!", messages.GetChild(0).GetComponent<Text>().text);

            var emojiButton = Field<Toggle>(panel, "_emojiBtn");
            // Turning the emoji toggle on opens the popup; choosing Emoji2 turns the toggle back
            // off and sends "[/cry]".
            emojiButton.isOn = true;
            Field<EmojiPopupFrame>(panel, "emojiPopupFrame").GetComponentsInChildren<EmojiItem>(true).Single(e => e.EmojiName == "Emoji2").OnClick();
            Assert.False(emojiButton.isOn);
            Assert.True(TestHost.Pump(() => Chats(other).Count == 2 && messages.childCount == 2));
            Assert.Equal("[/cry]", Chats(other)[1].Content);

            // After quitting, fight chat is refused by the server with NotInFight. The room is
            // then left if the quit left the player in it.
            Assert.Equal(0, controller.Quit());
            Assert.Equal(Server.ChatErrorCode.NotInFight, RefusedCode(FightChatChannel.Instance, "still there?"));
            if (RoomManager.Instance.Room != null && RoomManager.Instance.LeaveRoom() == 0)
                Assert.True(TestHost.Pump(() => RoomManager.Instance.Room == null));
        }

        [Fact]
        public void AMessageIsLeftFromThePlayerInfoViewWithinTheSentTimesForThatPlayer()
        {
            var me = TestHost.EnterGameAsGuest();
            using var other = new OtherPlayer("board-send-" + me.UserId);
            var info = (UIPlayerInfoView)UIViewManager.ShowView(UIPlayerInfoView.VIEW_NAME);
            info.Refresh(other.UserId);
            // The view loads the player's info asynchronously into its private m_PlayerInfo, and
            // sending needs that info.
            Assert.True(TestHost.Pump(() => Field<PlayerInfo>(info, "m_PlayerInfo")?.UserId == other.UserId));
            // Each sender may leave MaxMessageBoardEveryoneSentTimes messages for one player. With
            // 3, the count label reads 2 and then 1 on the second and third opens, and 0 after
            // that.
            var everyone = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json").MaxMessageBoardEveryoneSentTimes;
            for (var sent = 0; sent < everyone; sent++)
            {
                info.OnClickOfflineMessage();
                var view = UnityEngine.Object.FindObjectOfType<UIOfflineMessageSendView>();
                // The label is not checked on the first open.
                if (sent > 0)
                    Assert.Equal((everyone - sent).ToString(), view.m_labCount.text);
                view.m_edtText.text = "hi badword";
                view.OnClickSend();
                // The input field shows the masked text, and the send view closes after a
                // successful send.
                Assert.Equal("hi *******", view.m_edtText.text);
                Assert.True(TestHost.Pump(() => !UIViewManager.ViewIsShow(UIOfflineMessageSendView.VIEW_NAME)));
            }
            Assert.Equal(everyone, TestHost.Server.WithState(s => TestHost.Server.ChatState.BoardOf(other.UserId).Count));

            info.OnClickOfflineMessage();
            var refused = UnityEngine.Object.FindObjectOfType<UIOfflineMessageSendView>();
            // With the sends used up, the label shows 0.
            Assert.Equal("0", refused.m_labCount.text);
            refused.m_edtText.text = "once more";
            refused.OnClickSend();
            // The server refuses with MessageBoardSentTimesUsedUp, and the send view stays open.
            Assert.True(TestHost.Pump(() => TestHost.Hint == ErrorCode.ToString(Server.ChatErrorCode.MessageBoardSentTimesUsedUp)));
            Assert.True(UIViewManager.ViewIsShow(UIOfflineMessageSendView.VIEW_NAME));
            refused.Close();
            info.Close();
        }
    }
}
