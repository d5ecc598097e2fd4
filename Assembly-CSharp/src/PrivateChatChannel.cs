/*
 * Keeps one FriendSession per user id, created on first use by GetSession, and routes received and
 * sent private messages into them. A received message counts as unread unless the channel has
 * focus and comes from TargetId. A message sent here is stored as read once ChatManager accepts
 * it. UnreadMsgCount sums the sessions, and UnInit drops every session and resets TargetId to 0.
 */
using AppCore;
using Common;
using Models;
using System;
using System.Collections.Generic;

/// <summary>
/// Private chat: one session a player, each with its messages and unread count. The server sends
/// a private message to its receiver only, so a sent message is added to its session here.
/// </summary>
public class PrivateChatChannel : BaseChatChannel<PrivateChatChannel>
{
    public class FriendSession
    {
        private readonly List<ChatMessage> _messages = new List<ChatMessage>();

        public int UserId { get; }
        public IReadOnlyList<ChatMessage> Messages => _messages;
        public ChatMessage LatestMessage => _messages.Count > 0 ? _messages[_messages.Count - 1] : null;
        public int UnreadMsgCount { get; private set; }

        public event Action<ChatMessage> OnRecvMessageEvent;
        public event Action<int> OnUnreadMsgCountChangedEvent;

        public FriendSession(int userId)
        {
            UserId = userId;
        }

        public void AddMessage(ChatMessage message, bool unread)
        {
            _messages.Add(message);
            // The list is capped at MaxMessageCount, so adding one past the cap drops the oldest.
            if (_messages.Count > MaxMessageCount)
            {
                _messages.RemoveAt(0);
            }
            // Listeners hear of the message before the unread count changes.
            OnRecvMessageEvent?.Invoke(message);
            if (unread)
            {
                UnreadMsgCount++;
                OnUnreadMsgCountChangedEvent?.Invoke(UnreadMsgCount);
            }
        }

        public void Read()
        {
            // No event fires when the count is already 0, so repeated reads notify nothing.
            if (UnreadMsgCount != 0)
            {
                UnreadMsgCount = 0;
                OnUnreadMsgCountChangedEvent?.Invoke(0);
            }
        }
    }

    private readonly Dictionary<int, FriendSession> _sessions = new Dictionary<int, FriendSession>();

    public override ChatType ChatType => ChatType.Player;

    /// <summary>
    /// The player SendMessage sends to, and whose messages are read while the channel has focus.
    /// </summary>
    public int TargetId { get; set; }

    public int UnreadMsgCount
    {
        get
        {
            // Sums every session; for example, sessions with 2 and 3 unread give 5.
            var count = 0;
            foreach (var session in _sessions.Values)
            {
                count += session.UnreadMsgCount;
            }
            return count;
        }
    }

    public FriendSession GetSession(int userId)
    {
        if (!_sessions.TryGetValue(userId, out var session))
        {
            session = new FriendSession(userId);
            _sessions.Add(userId, session);
        }
        return session;
    }

    public override void UnInit()
    {
        base.UnInit();
        _sessions.Clear();
        TargetId = 0;
    }

    public override void DoRecvMessage(ChatMessage message)
    {
        var userId = message.Sender.UserId;
        // The message is unread unless the channel has focus and the sender is the player being
        // chatted with. The session is filled before the base call runs.
        GetSession(userId).AddMessage(message, !IsFocus || userId != TargetId);
        base.DoRecvMessage(message);
    }

    public override int SendMessage(string msgContent)
    {
        // msgContent is passed by ref, so the stored message keeps the text as the call leaves it.
        // Error code 0 means the message was sent.
        var errorCode = ChatManager.Instance.SendToPlayer(TargetId, ref msgContent);
        if (errorCode == 0)
        {
            var message = new ChatMessage { ChatType = ChatType.Player, Content = msgContent };
            message.Sender.CopyFrom(PlayerManager.Instance.MyPlayer);
            GetSession(TargetId).AddMessage(message, false);
        }
        return errorCode;
    }
}
