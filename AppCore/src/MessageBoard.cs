/*
 * Client-side cache and request layer for a message board. Each public method builds a request
 * message, hands it to NetClientServiceManager and returns 0 or ErrorCode.NotConnected at once;
 * the real outcome arrives later in the matching Handle...RspMsg method registered in Start. Those
 * handlers merge server data into two lists, the current user's received items and the items of
 * one other user tracked by _otherUserId, and only then raise the matching On... callback, so
 * listeners read updated lists. Both lists are kept sorted with pinned items first, then by
 * descending Id, and the paging cursors rely on that order. Start must run before any reply can be
 * handled, and a disconnect empties the cache.
 */
using System;
using System.Collections.Generic;
using Network;
using Models;
using Models.Msgs;
using Common;

namespace AppCore
{
    public class MessageBoard : Singleton<MessageBoard>
    {
        /// <summary>
        /// Id of the other user whose items are held in _otherReceivedItems; 0 means no user is
        /// tracked. It changes to a new user only when that user's response arrives, not when the
        /// request is sent.
        /// </summary>
        private int _otherUserId;
        /// <summary>
        /// Current user's items, with unique Ids and in SortItems order. ReceivedItems returns this
        /// same list object rather than a copy, so callers see every later merge and removal.
        /// </summary>
        private readonly List<MessageBoardItem> _receivedItems = new List<MessageBoardItem>();
        /// <summary>
        /// Items of user _otherUserId, kept with the same Id uniqueness and the same pinned-first
        /// order as _receivedItems.
        /// </summary>
        private readonly List<MessageBoardItem> _otherReceivedItems = new List<MessageBoardItem>();

        public IList<MessageBoardItem> ReceivedItems { get { return _receivedItems; } }
        public IList<MessageBoardItem> OtherReceivedItems { get { return _otherReceivedItems; } }

        /// <summary>
        /// Every callback receives this instance and the server error code first; any extra
        /// arguments are counts or ids taken from the response.
        /// </summary>
        public Action<MessageBoard, int> OnSend { get; set; }
        public Action<MessageBoard, int, int> OnGetLatestReceivedItems { get; set; }
        public Action<MessageBoard, int, int> OnGetMoreReceivedItems { get; set; }
        public Action<MessageBoard, int> OnReadLatestReceivedItems { get; set; }
        public Action<MessageBoard, int, long> OnRemoveReceivedItem { get; set; }
        public Action<MessageBoard, int> OnClearReceivedItems { get; set; }
        public Action<MessageBoard, int, int> OnGetMoreOtherReceivedItems { get; set; }
        public Action<MessageBoard, int, int, long> OnLike { get; set; }
        public Action<MessageBoard, int, long> OnMakeTop { get; set; }

        public void Start()
        {
            _otherUserId = 0;

            // Losing the connection clears all cached items, so the next GetLatestReceivedItems
            // reports an empty list to the server.
            NetClientServiceManager.Instance.OnDisconnected += Disconnected;

            // Stop unregisters this same set of response types, so Start and Stop are meant to be
            // called in pairs.
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardSendRspMsg>(HandleMessageBoardSendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardGetLatestReceivedItemsRspMsg>(HandleMessageBoardGetLatestReceivedItemsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardGetMoreReceivedItemsRspMsg>(HandleMessageBoardGetMoreReceivedItemsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardReadLatestReceivedItemsRspMsg>(HandleMessageBoardReadLatestReceivedItemsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardRemoveReceivedItemRspMsg>(HandleMessageBoardRemoveReceivedItemRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardClearReceivedItemsRspMsg>(HandleMessageBoardClearReceivedItemsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardGetMoreOtherReceivedItemsRspMsg>(HandleMessageBoardGetMoreOtherReceivedItemsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardLikeRspMsg>(HandleMessageBoardLikeRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MessageBoardMakeTopRspMsg>(HandleMessageBoardMakeTopRspMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.OnDisconnected -= Disconnected;

            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardSendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardGetLatestReceivedItemsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardGetMoreReceivedItemsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardReadLatestReceivedItemsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardRemoveReceivedItemRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardClearReceivedItemsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardGetMoreOtherReceivedItemsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardLikeRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MessageBoardMakeTopRspMsg>();

            _receivedItems.Clear();
        }

        public int Send(int receiverId, ref string content)
        {
            // The text is filtered before sending and written back through ref, so the caller can
            // show the same masked text the server receives.
            if (LiveController.Instance.ClientConfig.EnabledCheckingIllegalWord)
                content = IllegalWordManager.Instance.Replace(content, '*');

            var msg = new MessageBoardSendReqMsg
            {
                ReceiverId = receiverId,
                Content = content,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            // Once the request is handed off, the other user's cache is dropped and tracking is
            // reset, so the next GetMoreOtherReceivedItems starts from ItemId 0 instead of paging
            // an old list.
            _otherReceivedItems.Clear();
            _otherUserId = 0;
            return 0;
        }

        public int GetLatestReceivedItems()
        {
            // Describes the client's state to the server: IsEmpty when nothing is cached, plus the
            // Id of the first pinned item, or 0 if none is pinned.
            var topItem = GetTopItem(_receivedItems);
            var msg = new MessageBoardGetLatestReceivedItemsReqMsg
            {
                IsEmpty = _receivedItems.Count == 0,
                TopItemId = topItem == null ? 0 : topItem.Id,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int GetMoreReceivedItems()
        {
            // The cursor is the lowest non-pinned Id. With Ids 9 and 5 cached below a pinned 3 it
            // is 5; it is 0 when the list is empty or holds only pinned items.
            var msg = new MessageBoardGetMoreReceivedItemsReqMsg
            {
                ItemId = GetMinItemId(_receivedItems),
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int ReadLatestReceivedItems()
        {
            // With items cached, the highest non-pinned Id is sent as the read mark; with an empty
            // list no request goes out at all.
            if (_receivedItems.Count > 0)
            {
                var msg = new MessageBoardReadLatestReceivedItemsReqMsg
                {
                    ItemId = GetMaxItemId(_receivedItems),
                };
                if (!NetClientServiceManager.Instance.Send(ref msg))
                    return ErrorCode.NotConnected;

                return 0;
            }

            var errorCode = 0;
            // The empty case still raises OnReadLatestReceivedItems with error code 0, but posted
            // through MessageLooper so it fires after this method returns, as a server reply
            // would.
            MessageLooper.Instance.Post(() =>
            {
                if (OnReadLatestReceivedItems != null) OnReadLatestReceivedItems(this, errorCode);
            });
            return errorCode;
        }

        public int RemoveReceivedItem(long itemId)
        {
            var msg = new MessageBoardRemoveReceivedItemReqMsg
            {
                ItemId = itemId,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int ClearReceivedItems()
        {
            // The clear request has no fields to fill, so a default value is sent.
            var msg = default(MessageBoardClearReceivedItemsReqMsg);
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int GetMoreOtherReceivedItems(int userId)
        {
            // The min-Id cursor is used only when paging the user already cached; any other user
            // starts at 0.
            var msg = new MessageBoardGetMoreOtherReceivedItemsReqMsg
            {
                UserId = userId,
                ItemId = _otherUserId == userId ? GetMinItemId(_otherReceivedItems) : 0L,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            // The previous user's items are dropped only after the request was handed off;
            // _otherUserId itself is updated when the response arrives.
            if (_otherUserId != userId)
                _otherReceivedItems.Clear();
            return 0;
        }

        public int Like(int targetId, long itemId)
        {
            var msg = new MessageBoardLikeReqMsg
            {
                TargetId = targetId,
                ItemId = itemId,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        public int MakeTop(long itemId)
        {
            var msg = new MessageBoardMakeTopReqMsg
            {
                ItemId = itemId,
            };
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;

            return 0;
        }

        /// <summary>
        /// Depends on the SortItems order; returns 0 for an empty list or for a list holding only
        /// pinned items.
        /// </summary>
        private long GetMaxItemId(List<MessageBoardItem> items)
        {
            if (items.Count > 0)
            {
                // 第一个非置顶的即为最大 ID。
                for (var i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (!item.IsTop)
                        return item.Id;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Serves as the cursor for fetching older items and returns 0 under the same conditions as
        /// GetMaxItemId.
        /// </summary>
        private long GetMinItemId(List<MessageBoardItem> items)
        {
            if (items.Count > 0)
            {
                // 最后一个非置顶的即为最小 ID。
                for (var i = items.Count - 1; i >= 0; i--)
                {
                    var item = items[i];
                    if (!item.IsTop)
                        return item.Id;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Returns the first pinned item in list order, or null when none is pinned.
        /// </summary>
        private MessageBoardItem GetTopItem(List<MessageBoardItem> items)
        {
            foreach (var item in items)
            {
                if (item.IsTop)
                    return item;
            }
            return null;
        }

        private void RemoveItemById(List<MessageBoardItem> items, long itemId)
        {
            if (items.Count > 0)
            {
                // Only the first match is removed, which is enough because AddItems is the only
                // place that adds items and it keeps Ids unique.
                var index = items.FindIndex(item => item.Id == itemId);
                if (index >= 0)
                    items.RemoveAt(index);
            }
        }

        private MessageBoardItem GetItemById(List<MessageBoardItem> items, long itemId)
        {
            // For this reference type, List.Find returns null when nothing matches; the Like
            // handler checks for that.
            return items.Find(item => item.Id == itemId);
        }

        private void SortItems(List<MessageBoardItem> items, bool usingIsTop)
        {
            // Puts pinned items first, because comparing y to x ranks true above false, then sorts
            // by descending Id. For Ids 5 and 9 plus a pinned 3, the result is 3, 9, 5.
            items.Sort((x, y) =>
            {
                int ret;
                if (usingIsTop)
                {
                    ret = y.IsTop.CompareTo(x.IsTop);
                    if (ret != 0)
                        return ret;
                }
                ret = y.Id.CompareTo(x.Id);
                return ret;
            });
        }

        /// <summary>
        /// Appends each source item whose Id is not already present and returns how many were
        /// added. The linear Exists check makes the cost destination size times source size.
        /// </summary>
        private int AddItems(List<MessageBoardItem> dstItems, List<MessageBoardItem> srcItems)
        {
            var count = 0;
            foreach (var item in srcItems)
            {
                if (!dstItems.Exists(i => i.Id == item.Id))
                {
                    dstItems.Add(item);
                    count++;
                }
            }
            return count;
        }

        private int AddReceivedItems(List<MessageBoardItem> items)
        {
            int count = 0;
            if (items != null && items.Count > 0)
            {
                count = AddItems(_receivedItems, items);
                // Sorting after the merge restores the pinned-first, descending-Id order that
                // GetMaxItemId, GetMinItemId and GetTopItem read.
                SortItems(_receivedItems, true);
            }
            return count;
        }

        private int AddOtherReceivedItems(List<MessageBoardItem> items)
        {
            var count = 0;
            if (items != null && items.Count > 0)
            {
                count = AddItems(_otherReceivedItems, items);
                SortItems(_otherReceivedItems, true);
            }
            return count;
        }

        private int GetUnreadItemCount(List<MessageBoardItem> items, long readItemId)
        {
            var count = 0;
            foreach (var item in items)
            {
                // Pinned items are counted too when their Id is above the read mark. With Ids 10,
                // 8 and 6 and readItemId 7, the result is 2.
                if (item.Id > readItemId)
                    count++;
            }
            return count;
        }

        private void Disconnected(NetClientServiceManager sender)
        {
            _receivedItems.Clear();
            _otherReceivedItems.Clear();
            _otherUserId = 0;
        }

        private void HandleMessageBoardSendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardSendRspMsg>();
            if (OnSend != null) OnSend(this, rsp.ErrorCode);
        }

        private void HandleMessageBoardGetLatestReceivedItemsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardGetLatestReceivedItemsRspMsg>();
            int count = 0;
            if (rsp.ErrorCode == 0)
            {
                // If nothing new was merged the count stays 0. Otherwise it becomes the unread
                // count across the whole list, not the number of items just added.
                count = AddReceivedItems(rsp.Items);
                if (count > 0)
                    count = GetUnreadItemCount(_receivedItems, rsp.ReadItemId);
            }
            if (OnGetLatestReceivedItems != null) OnGetLatestReceivedItems(this, rsp.ErrorCode, count);
        }

        private void HandleMessageBoardGetMoreReceivedItemsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardGetMoreReceivedItemsRspMsg>();
            int count = 0;
            if (rsp.ErrorCode == 0)
                count = AddReceivedItems(rsp.Items);
            if (OnGetMoreReceivedItems != null) OnGetMoreReceivedItems(this, rsp.ErrorCode, count);
        }

        private void HandleMessageBoardReadLatestReceivedItemsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardReadLatestReceivedItemsRspMsg>();
            if (OnReadLatestReceivedItems != null) OnReadLatestReceivedItems(this, rsp.ErrorCode);
        }

        private void HandleMessageBoardRemoveReceivedItemRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardRemoveReceivedItemRspMsg>();
            // The list changes only on success, but the callback fires either way with the item Id
            // from the response.
            if (rsp.ErrorCode == 0)
                RemoveItemById(_receivedItems, rsp.ItemId);
            if (OnRemoveReceivedItem != null) OnRemoveReceivedItem(this, rsp.ErrorCode, rsp.ItemId);
        }

        private void HandleMessageBoardClearReceivedItemsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardClearReceivedItemsRspMsg>();
            if (rsp.ErrorCode == 0)
                _receivedItems.Clear();
            if (OnClearReceivedItems != null) OnClearReceivedItems(this, rsp.ErrorCode);
        }

        private void HandleMessageBoardGetMoreOtherReceivedItemsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardGetMoreOtherReceivedItemsRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                // A response for a different user replaces the cache and starts tracking that user
                // before its items are merged.
                if (_otherUserId != rsp.UserId)
                {
                    _otherUserId = rsp.UserId;
                    _otherReceivedItems.Clear();
                }
                AddOtherReceivedItems(rsp.Items);
            }
            // This is the size of the response, not the number of items newly merged, and it is
            // computed whatever the error code.
            var count = rsp.Items == null ? 0 : rsp.Items.Count;
            if (OnGetMoreOtherReceivedItems != null) OnGetMoreOtherReceivedItems(this, rsp.ErrorCode, count);
        }

        private void HandleMessageBoardLikeRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardLikeRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                // A like is applied locally to whichever cached lists hold the item, adding one to
                // its count without fetching it again.
                var item = GetItemById(_receivedItems, rsp.ItemId);
                if (item != null)
                {
                    item.LikeCount += 1;
                    item.HasLiked = true;
                }
                item = GetItemById(_otherReceivedItems, rsp.ItemId);
                if (item != null)
                {
                    item.LikeCount += 1;
                    item.HasLiked = true;
                }
            }
            if (OnLike != null) OnLike(this, rsp.ErrorCode, rsp.TargetId, rsp.ItemId);
        }

        private void HandleMessageBoardMakeTopRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MessageBoardMakeTopRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                // Pinning is exclusive: the matching item is pinned and every other item unpinned,
                // then the list is resorted so the pinned item moves to the front.
                foreach (var receivedItem in _receivedItems)
                {
                    if (receivedItem.Id == rsp.ItemId)
                        receivedItem.IsTop = true;
                    else
                        receivedItem.IsTop = false;
                }
                SortItems(_receivedItems, true);
            }
            if (OnMakeTop != null) OnMakeTop(this, rsp.ErrorCode, rsp.ItemId);
        }
    }
}
