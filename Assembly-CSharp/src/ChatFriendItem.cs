/*
 * A list row for one friend in the private chat UI, built on a Toggle. Init binds the row to a
 * Friend: it fills in the head icon and nickname, fetches the friend's session from
 * PrivateChatChannel, subscribes to the session's message and unread-count events, and seeds the
 * last-message text and unread dot from the session's current state. UnInit removes these
 * subscriptions. Toggle changes are forwarded through OnClickEvent.
 */
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ChatFriendItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Chat/ChatFriendItem";

    [SerializeField]
    private Toggle toggle;
    [SerializeField]
    private PlayerHeadIcon headIcon;
    [SerializeField]
    private SexToggle sex;
    [SerializeField]
    private Text nickname;
    [SerializeField]
    private Text latestChat;
    [SerializeField]
    private Image newMessageHint;
    [SerializeField]
    private PlayerInfoObserver playerInfoObserver;

    public Friend Friend { get; private set; }

    public PrivateChatChannel.FriendSession FriendSession { get; private set; }

    public event Action<ChatFriendItem, bool> OnClickEvent;

    public Toggle Toggle { get => toggle; }

    public void Init(Friend friend)
    {
        // The toggle is reset before OnClick is attached further down, so this reset does not
        // raise OnClickEvent.
        toggle.isOn = false;
        this.Friend = friend;
        headIcon.SetPlayerHeadIcon(friend.FriendId, friend.Info.HeadIcon, friend.Info.HeadFrame);
        nickname.text = friend.Info.NickName;

        // The session is used without a null check, so GetSession must return one for every friend
        // id.
        FriendSession = Common.Singleton<PrivateChatChannel>.Instance.GetSession(friend.FriendId);
        FriendSession.OnRecvMessageEvent += Session_OnRecvMessageEvent;
        FriendSession.OnUnreadMsgCountChangedEvent += FriendSession_OnUnreadMsgCountChangedEvent;
        // The handlers are called once by hand to show state that existed before subscribing.
        FriendSession_OnUnreadMsgCountChangedEvent(FriendSession.UnreadMsgCount);
        if (FriendSession.LatestMessage != null)
        {
            Session_OnRecvMessageEvent(FriendSession.LatestMessage);
        }
        else
        {
            latestChat.text = Language.NoChatMsg;
        }

        // Init adds listeners without removing any, so every Init needs a matching UnInit before
        // the next Init, or each event fires twice.
        toggle.onValueChanged.AddListener(OnClick);

        playerInfoObserver.StartObserve(friend);
    }

    private void FriendSession_OnUnreadMsgCountChangedEvent(int unread)
    {
        // Any positive count shows the dot, and zero hides it.
        newMessageHint.enabled = unread > 0;
    }

    public void UnInit()
    {
        playerInfoObserver.StopObserve();
        toggle.onValueChanged.RemoveListener(OnClick);
        FriendSession.OnRecvMessageEvent -= Session_OnRecvMessageEvent;
        FriendSession.OnUnreadMsgCountChangedEvent -= FriendSession_OnUnreadMsgCountChangedEvent;
    }

    /// <summary>
    /// Only the sex icon is refreshed here; the nickname and head icon keep the values set in Init.
    /// </summary>
    public void OnFriendInfoChanged(PlayerInfo playerInfo)
    {
        sex.Refresh(playerInfo.Sex);
    }

    private void Session_OnRecvMessageEvent(ChatMessage msg)
    {
        latestChat.text = msg.Content;
    }

    private void OnClick(bool isOn)
    {
        Debug.Log("OnClick");
        // Selecting the row hides the dot only in this view; the session's count is not changed
        // here, so a later count event can show the dot again.
        if (isOn)
        {
            newMessageHint.enabled = false;
        }
        // Fires for both on and off, so listeners can track deselection.
        OnClickEvent?.Invoke(this, isOn);
    }
}
