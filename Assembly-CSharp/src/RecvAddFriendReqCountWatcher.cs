/*
 * Keeps the friend button's hint image visible only while FriendManager holds at least one friend
 * in the ExpectAdd state. Start subscribes to six manager events and sets the hint once. Each
 * handler then recounts from the manager rather than keeping its own counter, so missed or
 * repeated events cannot make it drift. Handlers that carry an error code refresh only when it is
 * 0. OnDestroy detaches the same handlers so the manager does not call into a destroyed component.
 */
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using Common;
using Models;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class RecvAddFriendReqCountWatcher : MonoBehaviour
{
    [SerializeField] private Image friendBtnHint;

    /// <summary>
    /// Recomputed on every read by asking the manager to count friends whose state is ExpectAdd;
    /// nothing is cached here.
    /// </summary>
    public int RecvAddFriendReqCount
    {
        get
        { return Singleton<FriendManager>.Instance.GetFriendCountByState(FriendState.ExpectAdd); }
    }

    private void Start()
    {
        // Subscribing before the first read means any change raised afterwards still updates the
        // hint; the starting state comes from the read below.
        Init();
        Debug.Log("RecvAddFriendReqCount:" + RecvAddFriendReqCount);
        Misc.SetActive(friendBtnHint.gameObject, RecvAddFriendReqCount > 0);
    }

    private void OnDestroy()
    {
        UnInit();
    }

    private void Init()
    {
        Singleton<FriendManager>.Instance.OnNotifyInitFriends += OnNotifyInitFriends;
        Singleton<FriendManager>.Instance.OnAddFriend += OnAddFriend;
        Singleton<FriendManager>.Instance.OnBatchAddFriend += OnBatchAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyFriendAddedBy += OnNotifyFriendAddedBy;
        Singleton<FriendManager>.Instance.OnRejectAddFriend += OnRejectAddFriend;
        Singleton<FriendManager>.Instance.OnAcceptAddFriend += OnAcceptAddFriend;
    }

    private void UnInit()
    {
        // When the manager instance is already gone there are no subscriptions left to remove, and
        // dereferencing it would throw.
        if (Singleton<FriendManager>.Instance == null)
            return;

        Singleton<FriendManager>.Instance.OnAcceptAddFriend -= OnAcceptAddFriend;
        Singleton<FriendManager>.Instance.OnRejectAddFriend -= OnRejectAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyFriendAddedBy -= OnNotifyFriendAddedBy;
        Singleton<FriendManager>.Instance.OnAddFriend -= OnAddFriend;
        Singleton<FriendManager>.Instance.OnBatchAddFriend -= OnBatchAddFriend;
        Singleton<FriendManager>.Instance.OnNotifyInitFriends -= OnNotifyInitFriends;
    }

    #region Event Callback

    private void OnNotifyInitFriends(FriendManager manager)
    {
        OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
    }

    private void OnAddFriend(FriendManager friendManager, int error, Friend friend)
    {
        // A nonzero error means the operation failed, so the hint is left as it is.
        if (error == 0)
        {
            OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
        }
    }

    private void OnBatchAddFriend(FriendManager friendManager, int error, List<Friend> friends)
    {
        if (error == 0)
        {
            OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
        }
    }

    private void OnNotifyFriendAddedBy(FriendManager friendManager, Friend friend)
    {
        OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
    }

    private void OnRejectAddFriend(FriendManager friendManager, int error, Friend friend, bool arg4)
    {
        if (error == 0)
        {
            OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
        }
    }
    
    private void OnAcceptAddFriend(FriendManager arg1, int error, Friend arg3)
    {
        if (error == 0)
        {
            OnRecvAddFriendReqCountChanged(RecvAddFriendReqCount);
        }
    }

    #endregion

    /// <summary>
    /// Shows the hint for any count of 1 or more and hides it at 0.
    /// </summary>
    private void OnRecvAddFriendReqCountChanged(int count)
    {
        Misc.SetActive(friendBtnHint.gameObject, count > 0);
    }
}
