/*
 * Shows one chat channel's messages as pooled rows and sends the input to it. SetType unbinds
 * whatever was shown. It then either lists the friends and shows one private session, or shows the
 * world or room channel's kept messages and follows that channel's OnRecvMessage. In a private
 * chat the list follows the shown session's OnRecvMessageEvent instead, so only that friend's
 * messages appear. Disabling the view unbinds, frees the friend rows and stops listening for send
 * failures.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat screen, opened by name with the channel to show: the world channel from the lobby, a
/// private chat with a friend from the player info view, the room channel from the room view.
/// </summary>
public class UIChatView : UIBaseView
{
    public const string VIEW_NAME = "UIChatView";

    public const string MESSAGE_ITEM_RES_PATH = "Views/Chat/ChatMessageItem";

    /// <summary>
    /// The channel the view shows.
    /// </summary>
    public enum ChatViewType
    {
        cvtWorld,
        cvtFriend,
        cvtRoom,
    }

    [SerializeField]
    private InputField _input;
    [SerializeField]
    private ScrollRect _messageList;
    [SerializeField]
    private ScrollRect _friendList;

    private ChatViewType _type;

    /// <summary>
    /// The friend's user id for cvtFriend; unused (0) for the other channels.
    /// </summary>
    private long _targetId;

    private IChatChannel _channel;
    private PrivateChatChannel.FriendSession _session;
    private readonly List<ChatFriendItem> _friendItems = new List<ChatFriendItem>();

    /// <summary>
    /// Chooses the channel shown, and for a private chat the friend it is with.
    /// </summary>
    public void SetType(ChatViewType type, long targetId)
    {
        _type = type;
        _targetId = targetId;
        // Unbinding and clearing first means a second SetType call leaves no handlers or rows of
        // the last channel behind.
        Unbind();
        ClearFriends();
        if (type == ChatViewType.cvtFriend)
        {
            _channel = ChatController.Instance.SwitchChannel(ChatType.Player);
            foreach (var friend in FriendManager.Instance.Friends.Values)
            {
                var item = GameObjectPool.Allocate(ChatFriendItem.RES_PATH, _friendList.content).GetComponent<ChatFriendItem>();
                item.Init(friend);
                item.OnClickEvent += OnClickFriend;
                _friendItems.Add(item);
            }
            ShowSession((int)targetId);
        }
        else
        {
            _channel = ChatController.Instance.SwitchChannel(type == ChatViewType.cvtWorld ? ChatType.World : ChatType.Room);
            ShowMessages(type == ChatViewType.cvtWorld ? WorldChatChannel.Instance.Messages : RoomChatChannel.Instance.Messages);
            // Subscribed after the kept messages are listed, so a kept message is not added twice.
            _channel.OnRecvMessage += AddItem;
        }
    }

    /// <summary>
    /// Sends the input to the channel shown; an empty input is not sent.
    /// </summary>
    public void OnClickSend()
    {
        if (string.IsNullOrWhiteSpace(_input.text))
        {
            HintUtility.ShowHint(Language.CantBeEmpty);
            return;
        }
        var errorCode = _channel.SendMessage(_input.text);
        HintUtility.ShowHintAtErrorCode(errorCode);
        // On a failed send the text stays in the input.
        if (errorCode == 0)
        {
            _input.text = string.Empty;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Send failures that ChatManager reports later are shown only while the view is enabled.
        ChatManager.Instance.OnSendFail += OnSendFail;
    }

    protected override void OnDisable()
    {
        ChatManager.Instance.OnSendFail -= OnSendFail;
        // A hidden view keeps no handlers on the channel or session and no friend rows.
        Unbind();
        ClearFriends();
        base.OnDisable();
    }

    private void ShowSession(int userId)
    {
        Unbind();
        // TargetId tells PrivateChatChannel where SendMessage goes, and whose received messages
        // are not counted unread while the channel has focus.
        PrivateChatChannel.Instance.TargetId = userId;
        _session = PrivateChatChannel.Instance.GetSession(userId);
        _session.Read();
        ShowMessages(_session.Messages);
        _session.OnRecvMessageEvent += AddItem;
    }

    private void OnClickFriend(ChatFriendItem item, bool isOn)
    {
        if (isOn)
        {
            // Only the call with isOn true switches sessions; the item being turned off is
            // ignored.
            ShowSession(item.Friend.FriendId);
        }
    }

    private void ShowMessages(IReadOnlyList<ChatMessage> messages)
    {
        while (_messageList.content.childCount > 0)
        {
            var child = _messageList.content.GetChild(0);
            child.SetParent(null);
            GameObjectPool.Free(child.gameObject);
        }
        foreach (var message in messages)
        {
            AddItem(message);
        }
    }

    private void AddItem(ChatMessage message)
    {
        // _session is null for the world and room channels, so only a private chat is marked read
        // here.
        if (_session != null)
        {
            _session.Read();
        }
        var item = GameObjectPool.Allocate(MESSAGE_ITEM_RES_PATH, _messageList.content);
        item.GetComponent<BaseChatMessageItem>().RefreshMessage(message);
        // 0 scrolls to the bottom, where the newest row is.
        _messageList.verticalNormalizedPosition = 0;
    }

    private void OnSendFail(ChatManager chatManager, int errorCode)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void Unbind()
    {
        if (_channel != null)
        {
            // In a private chat AddItem is on the session, not the channel. Removing a handler
            // that was not added changes nothing.
            _channel.OnRecvMessage -= AddItem;
        }
        if (_session != null)
        {
            _session.OnRecvMessageEvent -= AddItem;
            _session = null;
        }
    }

    private void ClearFriends()
    {
        foreach (var item in _friendItems)
        {
            // Each row's handler is removed before the row returns to the pool, so a reused row
            // cannot call into this view.
            item.OnClickEvent -= OnClickFriend;
            item.UnInit();
            item.transform.SetParent(null);
            GameObjectPool.Free(item.gameObject);
        }
        _friendItems.Clear();
    }
}
