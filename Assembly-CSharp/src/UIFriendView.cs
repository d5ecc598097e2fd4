/*
 * Runs a friends screen with tabs for friends, incoming friend requests, search results,
 * recommended players and a block list. Display subscribes handlers to events from FriendManager,
 * RoomManager, BlockManager, PlayerController, PowerGivingManager and the player's
 * FriendPowerRecords, then picks the opening tab and fills the friend list. DoCloseComplete
 * unsubscribes those same handlers and returns the friend items to GameObjectPool. Most friend,
 * room and power handlers rebuild the friend list from scratch for _showFriendState, which the tab
 * handlers and Display set. The batch add, recommend and search requests show the Waiting
 * indicator on success, and their result callbacks hide it and show the error-code hint.
 */
using System;
using System.Collections.Generic;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIFriendView : UIBaseView
{
    public const string VIEW_NAME = "UIFriendView";
    /// <summary>
    /// Every child must carry a Toggle, because Display switches all of them off before it turns
    /// the opening tab on.
    /// </summary>
    [SerializeField] private GameObject m_toggleParent;
    [SerializeField] private Toggle m_togFriend;
    [SerializeField] private Toggle m_togRequest;
    [SerializeField] private Toggle m_togSearch;
    [SerializeField] private Text m_NoDataHint;
    [SerializeField] private Text m_NoSearchDataHint;
    [SerializeField] private Text m_NoRecommendDataHint;
    /// <summary>
    /// OnClickSearch reads this text, _results receives the search result items, _listView holds
    /// one UIFriendItem per friend in the current state, and _listBlockView holds the block items.
    /// </summary>
    [SerializeField] private InputField _searchCondition;
    [SerializeField] private ScrollRect _results;
    [SerializeField] private ScrollRect _listView;
    [SerializeField] private ScrollRect _listBlockView;
    /// <summary>
    /// RefreshRecommend empties and refills this parent from PlayerController.RecommendPlayerInfos.
    /// </summary>
    [SerializeField] private GameObject _listRecommendRoot;
    /// <summary>
    /// OnClickAdd expects at least one child, and each child needs a Toggle.
    /// </summary>
    public GameObject m_AddToggleRoot;

    /// <summary>
    /// Does nothing while no recommended players are loaded. The result arrives in
    /// OnBatchAddFriend, which hides Waiting and rebuilds the recommended list whatever the error
    /// code.
    /// </summary>
    public void OnClickBatchAdd()
    {
        if (PlayerController.Instance.RecommendPlayerInfos.Count > 0)
        {
            var error = FriendManager.Instance.BatchAddFriendByRecommendPlayerInfos();
            HintUtility.ShowHintAtErrorCode(error);
            if (error == ErrorCode.Success)
                Waiting.Show();
        }
    }

    /// <summary>
    /// Requests a new set of recommended players. OnGetRecommendPlayerInfos handles the reply and
    /// rebuilds the list only on success.
    /// </summary>
    public void OnClickChangeBatch()
    {
        var error = PlayerController.Instance.GetRecommendPlayers();
        HintUtility.ShowHintAtErrorCode(error);
        if (error == ErrorCode.Success)
            Waiting.Show();
    }

    /// <summary>
    /// Toggle callbacks pass the new state, so a false value, which comes from switching off, is
    /// ignored. Turning every child off and then the first one on means the add section always
    /// opens on its first sub-tab.
    /// </summary>
    public void OnClickAdd(bool bValue)
    {
        if (!bValue)
            return;

        for (var i = 0; i < m_AddToggleRoot.transform.childCount; i++)
        {
            m_AddToggleRoot.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
        }

        // GetChild(0) needs at least one child under m_AddToggleRoot.
        m_AddToggleRoot.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Each time the recommend tab turns on, it fetches a fresh batch instead of reusing the
    /// previous one.
    /// </summary>
    public void OnClickRecommend(bool bValue)
    {
        if (!bValue)
            return;
        OnClickChangeBatch();
    }

    /// <summary>
    /// Frees the current items, collects the friends whose State matches, sorts them online-first
    /// and allocates one pooled item per friend. It returns true when at least one friend matched,
    /// and callers use that to show or hide the empty hint.
    /// </summary>
    private bool RefreshItems(FriendState friendState)
    {
        var returnValue = false;
        ClearFriendList();
        // The rented list goes back to ListPool at the end, so no reference to it may be kept
        // after this method.
        var friends = ListPool<Friend>.Instance.Rent();
        foreach (var kvPair in FriendManager.Instance.Friends)
            if (kvPair.Value.State == friendState)
            {
                friends.Add(kvPair.Value);
                returnValue = true;
            }

        // The comparison is y against x, so online (true) sorts before offline (false). For
        // example, with A offline and B online, false.CompareTo(true) gives -1 and B comes first.
        // List.Sort is not stable, so the order within each group can vary.
        friends.Sort((x, y) => y.Info.IsOnline.CompareTo(x.Info.IsOnline));
        for (var i = 0; i < friends.Count; i++)
        {
            var friendItem = GameObjectPool.Allocate("Views/Friend/UIFriendItem").GetComponent<UIFriendItem>();
            friendItem.SetData(friends[i]);
            // ClearFriendList removes this subscription before the item goes back to the pool, so
            // a reused item never carries a stale handler.
            friendItem.OnClick += OnClickItem;
            // SetParent keeps world placement by default, so the local scale and position are
            // reset afterwards to fit the item into the layout.
            friendItem.transform.SetParent(_listView.content);
            friendItem.transform.localScale = Vector3.one;
            friendItem.transform.localPosition = Vector3.zero;
        }

        ListPool<Friend>.Instance.Return(friends);
        return returnValue;
    }

    /// <summary>
    /// Subscribes first, then chooses the tab and fills the list, so events that arrive after
    /// opening update what is shown.
    /// </summary>
    public override void Display()
    {
        base.Display();
        FriendManager.Instance.OnNotifyInitFriends += OnNotifyInitFriends;
        FriendManager.Instance.OnNotifyFriendInfoChanged += OnNotifyFriendInfoChanged;
        FriendManager.Instance.OnAddFriend += OnAddFriend;
        FriendManager.Instance.OnNotifyFriendAddedBy += OnNotifyFriendAddedBy;
        FriendManager.Instance.OnRemoveFriend += OnRemoveFriend;
        FriendManager.Instance.OnNotifyFriendRemovedBy += OnNotifyFriendRemovedBy;
        FriendManager.Instance.OnAcceptAddFriend += OnAcceptAddFriend;
        FriendManager.Instance.OnNotifyAddFriendAcceptedBy += OnNotifyAddFriendAcceptedBy;
        FriendManager.Instance.OnRejectAddFriend += OnRejectAddFriend;
        FriendManager.Instance.OnNotifyAddFriendRejectedBy += OnNotifyAddFriendRejectedBy;
        FriendManager.Instance.OnSearchFriends += OnSearchFriends;
        FriendManager.Instance.OnBatchAddFriend += OnBatchAddFriend;

        RoomManager.Instance.OnAddRoom += OnAddRoom;
        RoomManager.Instance.OnNotifyAfterRemoveRoom += OnNotifyAfterRemoveRoom;

        BlockManager.Instance.OnAddBlock += OnAddBlock;
        BlockManager.Instance.OnNotifyBlockInfoChanged += OnNotifyBlockInfoChanged;
        BlockManager.Instance.OnNotifyInitBlocks += OnNotifyInitBlocks;
        BlockManager.Instance.OnRemoveBlock += OnRemoveBlock;
        
        PlayerController.Instance.OnGetRecommendPlayerInfos += OnGetRecommendPlayerInfos;
        PowerGivingManager.Instance.OnAcceptPowerFromFriend += OnAcceptPowerFromFriend;
        PowerGivingManager.Instance.OnGivePowerToFriend += OnGivePowerToFriend;

        var p = PlayerManager.Instance.MyPlayer;
        p.FriendPowerRecords.OnAdd += OnAddPower;
        p.FriendPowerRecords.OnRemove += OnRemovePower;
        p.FriendPowerRecords.OnItemChanged += OnItemChangedPower;

        // All tabs go off first so the one chosen below is the only tab on.
        for (var i = 0; i < m_toggleParent.transform.childCount; i++)
        {
            m_toggleParent.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
        }

        // Unread private messages take priority and open the friends tab. Otherwise pending
        // requests open the request tab, and with neither the friends tab opens.
        _showFriendState = FriendState.Normal;
        if (PrivateChatChannel.Instance.UnreadMsgCount > 0)
        {
            m_togFriend.isOn = true;
        }
        else
        {
            Debug.Log("ExpectAdd:" + FriendManager.Instance.GetFriendCountByState(FriendState.ExpectAdd));
            if (FriendManager.Instance.GetFriendCountByState(FriendState.ExpectAdd) > 0)
            {
                _showFriendState = FriendState.ExpectAdd;
                m_togRequest.isOn = true;
            }
            else
            {
                m_togFriend.isOn = true;
            }
        }

        // The empty hint applies only to the Normal tab. The request tab is picked only when
        // requests exist, so it is never empty here.
        var show = RefreshItems(_showFriendState);
        Misc.SetActive(m_NoDataHint.gameObject, false);
        if (_showFriendState == FriendState.Normal)
        {
            Misc.SetActive(m_NoDataHint.gameObject, !show);
        }

        // The search hint stays hidden until a search returns.
        Misc.SetActive(m_NoSearchDataHint.gameObject, false);
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
    }

    /// <summary>
    /// Mirrors every subscription made in Display. Leaving one in place would let the singletons
    /// keep calling this view's handlers after it closes.
    /// </summary>
    protected override void DoCloseComplete()
    {
        FriendManager.Instance.OnNotifyInitFriends -= OnNotifyInitFriends;
        FriendManager.Instance.OnNotifyFriendInfoChanged -= OnNotifyFriendInfoChanged;
        FriendManager.Instance.OnNotifyFriendAddedBy -= OnNotifyFriendAddedBy;
        FriendManager.Instance.OnRemoveFriend -= OnRemoveFriend;
        FriendManager.Instance.OnNotifyFriendRemovedBy -= OnNotifyFriendRemovedBy;
        FriendManager.Instance.OnAcceptAddFriend -= OnAcceptAddFriend;
        FriendManager.Instance.OnNotifyAddFriendAcceptedBy -= OnNotifyAddFriendAcceptedBy;
        FriendManager.Instance.OnAddFriend -= OnAddFriend;
        FriendManager.Instance.OnRejectAddFriend -= OnRejectAddFriend;
        FriendManager.Instance.OnNotifyAddFriendRejectedBy -= OnNotifyAddFriendRejectedBy;
        FriendManager.Instance.OnSearchFriends -= OnSearchFriends;
        FriendManager.Instance.OnBatchAddFriend -= OnBatchAddFriend;

        RoomManager.Instance.OnAddRoom -= OnAddRoom;
        RoomManager.Instance.OnNotifyAfterRemoveRoom -= OnNotifyAfterRemoveRoom;

        BlockManager.Instance.OnAddBlock -= OnAddBlock;
        BlockManager.Instance.OnNotifyBlockInfoChanged -= OnNotifyBlockInfoChanged;
        BlockManager.Instance.OnNotifyInitBlocks -= OnNotifyInitBlocks;
        BlockManager.Instance.OnRemoveBlock -= OnRemoveBlock;

        PlayerController.Instance.OnGetRecommendPlayerInfos -= OnGetRecommendPlayerInfos;
        PowerGivingManager.Instance.OnAcceptPowerFromFriend -= OnAcceptPowerFromFriend;
        PowerGivingManager.Instance.OnGivePowerToFriend -= OnGivePowerToFriend;

        var p = PlayerManager.Instance.MyPlayer;
        p.FriendPowerRecords.OnAdd -= OnAddPower;
        p.FriendPowerRecords.OnRemove -= OnRemovePower;
        p.FriendPowerRecords.OnItemChanged -= OnItemChangedPower;

        Misc.SetActive(m_NoSearchDataHint.gameObject, false);
        Misc.SetActive(m_NoDataHint.gameObject, false);
        // Only the friend list items are freed here, which also drops their OnClick subscriptions.
        ClearFriendList();
        base.DoCloseComplete();
    }

    /// <summary>
    /// Rebuilds the recommended list whether the batch add succeeded or failed.
    /// </summary>
    private void OnBatchAddFriend(FriendManager arg1, int Error, List<Friend> friends)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        RefreshRecommend();
    }

    /// <summary>
    /// Room additions and removals rebuild the friend list for the current state.
    /// </summary>
    private void OnAddRoom(RoomManager arg1, int arg2)
    {
        RefreshItems(_showFriendState);
    }

    private void OnNotifyInitFriends(FriendManager friendManager)
    {
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// Always takes child 0, because SetParent(null) detaches it and childCount falls by one each
    /// pass. Without the detach the loop would never end.
    /// </summary>
    private void ClearFriendList()
    {
        while (_listView.content.childCount > 0)
        {
            var friendItem = _listView.content.GetChild(0).GetComponent<UIFriendItem>();
            friendItem.Clean();
            friendItem.OnClick -= OnClickItem;
            friendItem.transform.SetParent(null);
            GameObjectPool.Free(friendItem.gameObject);
        }
    }

    /// <summary>
    /// Any add, remove or change in the player's FriendPowerRecords rebuilds the friend list, so
    /// each item is rebuilt from current data.
    /// </summary>
    private void OnItemChangedPower(IIntKeySyncDictionary arg1, object arg2)
    {
        RefreshItems(_showFriendState);
    }

    private void OnRemovePower(IIntKeySyncDictionary arg1, int arg2, object arg3)
    {
        RefreshItems(_showFriendState);
    }

    private void OnAddPower(IIntKeySyncDictionary arg1, int arg2, object arg3)
    {
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// Rebuilds the list for any error code. The success hint appears only when Error is 0,
    /// formatted with the constant 1.
    /// </summary>
    private void OnGivePowerToFriend(PowerGivingManager arg1, int Error, int FriendId, int Power)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        RefreshItems(_showFriendState);
        if (Error == 0) HintUtility.ShowHint(string.Format(Language.GivePowerSucess, 1));
    }

    /// <summary>
    /// Same flow as OnGivePowerToFriend, but with the accept-success text.
    /// </summary>
    private void OnAcceptPowerFromFriend(PowerGivingManager arg1, int Error, int FriendId, int Power)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        RefreshItems(_showFriendState);
        if (Error == 0) HintUtility.ShowHint(string.Format(Language.AcceptPowerSucess, 1));
    }

    /// <summary>
    /// The empty hint is set from the count before rebuilding. Existing items go back to the pool,
    /// then one pooled item per recommended player is activated and parented with its local
    /// transform reset.
    /// </summary>
    private void RefreshRecommend()
    {
        Misc.SetActive(m_NoRecommendDataHint.gameObject, PlayerController.Instance.RecommendPlayerInfos.Count == 0);
        while (_listRecommendRoot.transform.childCount > 0)
        {
            var friendItem = _listRecommendRoot.transform.GetChild(0).GetComponent<UIFriendSearchResultItem>();
            GameObjectPool.Free(friendItem.gameObject);
        }
        
        foreach (var recommend in PlayerController.Instance.RecommendPlayerInfos)
        {
            var friendItem = GameObjectPool.Allocate("Views/Friend/UIFriendSearchResultItem").GetComponent<UIFriendSearchResultItem>();
            friendItem.gameObject.SetActive(true);
            friendItem.SetPlayerInfo(recommend);
            friendItem.transform.SetParent(_listRecommendRoot.transform);
            friendItem.transform.localPosition = Vector3.zero;
            friendItem.transform.localScale = Vector3.one;
        }
        
    }

    /// <summary>
    /// On failure the previous recommended items stay as they were.
    /// </summary>
    private void OnGetRecommendPlayerInfos(PlayerController arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);

        if (Error == ErrorCode.Success)
        {
            RefreshRecommend();
        }
    }

    private void OnNotifyAfterRemoveRoom(RoomManager RM)
    {
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// All four block callbacks hide Waiting and rebuild the whole block list. Only the add and
    /// remove results also show an error-code hint.
    /// </summary>
    private void OnRemoveBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshBlacks();
    }

    private void OnNotifyInitBlocks(BlockManager obj)
    {
        Waiting.Hide();
        RefreshBlacks();
    }

    private void OnNotifyBlockInfoChanged(BlockManager arg1, Block arg2)
    {
        Waiting.Hide();
        RefreshBlacks();
    }

    private void OnAddBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        RefreshBlacks();
    }

    public void OnClickClose()
    {
        Close();
    }

    /// <summary>
    /// Empty text is rejected locally with a format hint, and no request is sent. Results arrive in
    /// OnSearchFriends.
    /// </summary>
    public void OnClickSearch()
    {
        var condition = _searchCondition.text;
        if (string.IsNullOrEmpty(condition))
        {
            HintUtility.ShowHint(Language.InputFormatError);
            return;
        }

        var error = FriendManager.Instance.SearchFriends(condition);
        if (error == ErrorCode.Success) Waiting.Show();
        HintUtility.ShowHintAtErrorCode(error);
    }

    /// <summary>
    /// Empties _results the same way ClearFriendList empties _listView, detaching each child so the
    /// loop ends.
    /// </summary>
    private void Clean()
    {
        while (_results.content.childCount > 0)
        {
            var item = _results.content.GetChild(0).GetComponent<UIFriendSearchResultItem>();
            item.transform.SetParent(null);
            GameObjectPool.Free(item.gameObject);
        }
    }

    /// <summary>
    /// On success it switches to the search tab, sets the empty hint and rebuilds from
    /// manager.SearchResults. On failure the earlier results stay visible.
    /// </summary>
    private void OnSearchFriends(FriendManager manager, int errorCode)
    {
        Waiting.Hide();
        if (errorCode == ErrorCode.Success)
        {
            m_togSearch.isOn = true;
            Misc.SetActive(m_NoSearchDataHint.gameObject, manager.SearchResults.Count == 0);
            Clean();
            foreach (var playerInfo in manager.SearchResults)
            {
                var friendItem = GameObjectPool.Allocate("Views/Friend/UIFriendSearchResultItem").GetComponent<UIFriendSearchResultItem>();
                friendItem.gameObject.SetActive(true);
                friendItem.SetPlayerInfo(playerInfo);
                friendItem.transform.SetParent(_results.content);
                friendItem.transform.localPosition = Vector3.zero;
                friendItem.transform.localScale = Vector3.one;
            }
        }

        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    /// <summary>
    /// Scans the friend list items by UserId and returns null when none matches.
    /// </summary>
    private UIFriendItem GetFriendItem(int UserId)
    {
        for (var i = 0; i < _listView.content.childCount; i++)
        {
            var item = _listView.content.GetChild(i).GetComponent<UIFriendItem>();
            if (item.Friend.Info.UserId == UserId) return item;
        }


        return null;
    }

    private void OnNotifyFriendInfoChanged(FriendManager manager, Friend friend)
    {
        RefreshItems(_showFriendState);
    }

    private void OnNotifyFriendAddedBy(FriendManager manager, Friend friend)
    {
        RefreshItems(_showFriendState);
    }

    /// <summary>
    /// Rebuilds only on success, whereas the accept and reject callbacks rebuild whatever the code.
    /// </summary>
    private void OnRemoveFriend(FriendManager manager, int errorCode, Friend friend)
    {
        if (errorCode == ErrorCode.Success) RefreshItems(_showFriendState);
    }

    private void OnNotifyFriendRemovedBy(FriendManager manager, Friend friend)
    {
        RefreshItems(_showFriendState);
    }

    private void OnAcceptAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        RefreshItems(_showFriendState);
    }

    private void OnNotifyAddFriendAcceptedBy(FriendManager manager, Friend friend)
    {
        RefreshItems(_showFriendState);
    }

    private void OnRejectAddFriend(FriendManager manager, int errorCode, Friend friend, bool quiet)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        RefreshItems(_showFriendState);
    }

    private void OnNotifyAddFriendRejectedBy(FriendManager manager, Friend friend, bool quiet)
    {
        RefreshItems(_showFriendState);
    }

    private void OnAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        if (errorCode == ErrorCode.Success) RefreshItems(_showFriendState);
    }

    /// <summary>
    /// Opens the player info view for the clicked friend only in the Normal and ExpectAdd states.
    /// Any other state does nothing.
    /// </summary>
    private void OnClickItem(UIFriendItem friendItem)
    {
        switch (_showFriendState)
        {
            case FriendState.Normal:
            case FriendState.ExpectAdd:
                (UIViewManager.ShowView("UIPlayerInfoView", null, null, false) as UIPlayerInfoView).Refresh(friendItem.Friend.FriendId);
                break;
        }
    }

    /// <summary>
    /// Friends tab handler. It sets _showFriendState so later events rebuild this list, and it
    /// shows the NoFriend text when no friend matches.
    /// </summary>
    public void OnClickRefreshFriendList(bool refresh)
    {
        if (!refresh) return;
        _showFriendState = FriendState.Normal;

        var show = RefreshItems(_showFriendState);

        Misc.SetActive(m_NoDataHint.gameObject, !show);
        if (!show)
        {
            m_NoDataHint.text = Language.NoFriend;
        }
    }

    /// <summary>
    /// Block tab handler. It ignores the switch-off call and rebuilds the block list.
    /// </summary>
    public void OnClickRefreshBlackList(bool refresh)
    {
        if (!refresh) return;

        RefreshBlacks();
    }

    /// <summary>
    /// Frees every block item, then allocates one active item per BlockManager.Blocks entry, in the
    /// dictionary's enumeration order.
    /// </summary>
    private void RefreshBlacks()
    {
        while (_listBlockView.content.childCount > 0)
        {
            GameObjectPool.Free(_listBlockView.content.GetChild(0).gameObject);
        }
        
        foreach (var kv in BlockManager.Instance.Blocks)
        {
            var block = kv.Value;
            var blockItem = GameObjectPool.Allocate("Views/Friend/UIBlockItem").GetComponent<UIBlockItem>();
            blockItem.SetData(block);
            blockItem.transform.SetParent(_listBlockView.content);
            blockItem.transform.localScale = Vector3.one;
            blockItem.transform.localPosition = Vector3.zero;
            blockItem.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Request tab handler. It works like OnClickRefreshFriendList but with the ExpectAdd state and
    /// the NoFriendReq text.
    /// </summary>
    public void OnClickRefreshRequestBeFriendList(bool refresh)
    {
        if (!refresh) return;
        _showFriendState = FriendState.ExpectAdd;

        var show = RefreshItems(_showFriendState);

        Misc.SetActive(m_NoDataHint.gameObject, !show);
        if (!show)
        {
            m_NoDataHint.text = Language.NoFriendReq;
        }
    }

    /// <summary>
    /// The state the friend list shows. It is read by every RefreshItems call from the event
    /// handlers and by OnClickItem.
    /// </summary>
    private FriendState _showFriendState = FriendState.Normal;
}
