/*
 * Keeps a client-side cache of the player's friends, keyed by friend id, plus the latest search
 * results, and keeps both in step with server messages. The public request methods only build a
 * request message and send it. They return ErrorCode.NotConnected when Send fails and 0 otherwise,
 * and never touch the cache, so outcomes arrive later through the private handlers. Start
 * registers one handler per response or notification type with NetClientServiceManager, and Stop
 * unregisters them and empties the friend cache. Handlers read their message, update _friends or
 * _searchResults, then raise the matching callback. Most of them drop messages whose friend id is
 * not cached.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class FriendManager : Singleton<FriendManager>
    {
        /// <summary>
        /// Callbacks are settable delegate properties, so plain assignment replaces any earlier
        /// listener and += is needed to add one. Every call site uses ?.Invoke, so a null property
        /// just means nobody is told. Where a callback carries an int, it is the error code from
        /// the response, and handlers treat 0 as success.
        /// </summary>
        public System.Action<FriendManager> OnNotifyInitFriends { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnAddFriend { get; set; }
        public System.Action<FriendManager, int, List<Models.Friend>> OnBatchAddFriend { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyFriendAddedBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnRemoveFriend { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyFriendRemovedBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnAcceptAddFriend { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyAddFriendAcceptedBy { get; set; }
        /// <summary>
        /// The bool is the IsQuiet flag echoed back from the server's response, the same flag the
        /// caller passed to RejectAddFriend.
        /// </summary>
        public System.Action<FriendManager, int, Models.Friend, bool> OnRejectAddFriend { get; set; }
        public System.Action<FriendManager, Models.Friend, bool> OnNotifyAddFriendRejectedBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnModifyFriendRemark { get; set; }
        public System.Action<FriendManager, int> OnSearchFriends { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnTrackFriend { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnMakeFriendRelation { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyMakeFriendRelationBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnAcceptFriendRelation { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyAcceptedFriendRelationBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnRejectFriendRelation { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyRejectedFriendRelationBy { get; set; }
        public System.Action<FriendManager, int, Models.Friend> OnRemoveFriendRelation { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyRemovedFriendRelationBy { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyFriendInfoChanged { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyFriendIntimacyChanged { get; set; }
        public System.Action<FriendManager, Models.Friend> OnNotifyFriendOnlineHint { get; set; }

        /// <summary>
        /// Exposes the live cache without a copy, keyed by FriendId. The Friend objects are the
        /// same instances the handlers mutate, so a held reference sees later State, Relation,
        /// Remark, Info and Intimacy changes.
        /// </summary>
        public IReadOnlyDictionary<int, Models.Friend> Friends => _friends;
        /// <summary>
        /// Holds the result of the last successful search only; a failed search leaves the previous
        /// results in place.
        /// </summary>
        public IReadOnlyList<PlayerInfo> SearchResults => _searchResults;
        
        /// <summary>
        /// Must run before any friend traffic is handled; until a NotifyInitFriendsMsg arrives, the
        /// cache stays empty and every lookup returns null or zero.
        /// </summary>
        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<NotifyInitFriendsMsg>(HandleNotifyInitFriendsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<AddFriendRspMsg>(HandleAddFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<BatchAddFriendRspMsg>(HandleBatchAddFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyFriendAddedByMsg>(HandleNotifyFriendAddedByMsg);
            NetClientServiceManager.Instance.RegisterHandler<RemoveFriendRspMsg>(HandleRemoveFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyFriendRemovedByMsg>(HandleNotifyFriendRemovedByMsg);
            NetClientServiceManager.Instance.RegisterHandler<AcceptAddFriendRspMsg>(HandleAcceptAddFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyAddFriendAcceptedByMsg>(HandleNotifyAddFriendAcceptedByMsg);
            NetClientServiceManager.Instance.RegisterHandler<RejectAddFriendRspMsg>(HandleRejectAddFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyAddFriendRejectedByMsg>(HandleNotifyAddFriendRejectedByMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyFriendRemarkRspMsg>(HandleModifyFriendRemarkRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<SearchFriendsRspMsg>(HandleSearchFriendsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TrackFriendRspMsg>(HandleTrackFriendRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MakeFriendRelationRspMsg>(HandleMakeFriendRelationRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyMakeFriendRelationByMsg>(HandleNotifyMakeFriendRelationByMsg);
            NetClientServiceManager.Instance.RegisterHandler<AcceptFriendRelationRspMsg>(HandleAcceptFriendRelationRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyAcceptedFriendRelationByMsg>(HandleNotifyAcceptedFriendRelationByMsg);
            NetClientServiceManager.Instance.RegisterHandler<RejectFriendRelationRspMsg>(HandleRejectFriendRelationRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyRejectedFriendRelationByMsg>(HandleNotifyRejectedFriendRelationByMsg);
            NetClientServiceManager.Instance.RegisterHandler<RemoveFriendRelationRspMsg>(HandleRemoveFriendRelationRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyRemovedFriendRelationByMsg>(HandleNotifyRemovedFriendRelationByMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyFriendInfoChangedMsg>(HandleNotifyFriendInfoChangedMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyFriendIntimacyChangedMsg>(HandleNotifyFriendIntimacyChangedMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyFriendOnlineHintMsg>(HandleNotifyFriendOnlineHintMsg);
        }

        /// <summary>
        /// Clears _friends but not _searchResults, so SearchResults still shows the last search
        /// after Stop and a later Start.
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<NotifyInitFriendsMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AddFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<BatchAddFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFriendAddedByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RemoveFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFriendRemovedByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AcceptAddFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyAddFriendAcceptedByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RejectAddFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyAddFriendRejectedByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyFriendRemarkRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SearchFriendsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TrackFriendRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MakeFriendRelationRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyMakeFriendRelationByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AcceptFriendRelationRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyAcceptedFriendRelationByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RejectFriendRelationRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRejectedFriendRelationByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RemoveFriendRelationRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRemovedFriendRelationByMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFriendInfoChangedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFriendIntimacyChangedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyFriendOnlineHintMsg>();
            _friends.Clear();
        }

        /// <summary>
        /// Needs a linear scan because the dictionary is keyed by FriendId, not UserId. Returns the
        /// first match or null, and costs O(n) in the number of cached friends.
        /// </summary>
        public Models.Friend GetFriendByUserId(int userId)
        {
            foreach (var friend in _friends.Values)
            {
                if (friend.UserId == userId)
                {
                    return friend;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first cached friend in the given state, or null. Dictionary enumeration
        /// order is not specified, so when several friends share the state, which one comes back is
        /// not fixed.
        /// </summary>
        public Models.Friend GetFriendByState(FriendState state)
        {
            foreach (var friend in _friends.Values)
            {
                if (friend.State == state)
                {
                    return friend;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts by scanning every cached friend; for example, two friends in state Normal and one
        /// in another state gives 2 for Normal.
        /// </summary>
        public int GetFriendCountByState(FriendState state)
        {
            int count = 0;
            foreach (var friend in _friends.Values)
            {
                if (friend.State == state)
                {
                    count++;
                }
            }
            return count;
        }
        
        /// <summary>
        /// A return of 0 means only that the request left the client; whether the server added the
        /// friend arrives later through HandleAddFriendRspMsg and OnAddFriend.
        /// </summary>
        public int AddFriend(int friendId)
        {
            var msg = new AddFriendReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        
        /// <summary>
        /// friendIds is placed in the message as given, with no check for null, empty or repeated
        /// ids.
        /// </summary>
        public int BatchAddFriend(int[] friendIds)
        {
            var msg = new BatchAddFriendReqMsg { FriendIds = friendIds };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// Returns 4 without sending anything when there are no recommended players. Otherwise it
        /// copies each recommended player's UserId in list order; for example, three recommended
        /// players give a three-element array. The result of BatchAddFriend is returned unchanged.
        /// </summary>
        public int BatchAddFriendByRecommendPlayerInfos()
        {
            var playerController = Singleton<Controllers.PlayerController>.Instance;
            if (playerController.RecommendPlayerInfos.Count == 0)
            {
                return 4;
            }
            var ids = new int[playerController.RecommendPlayerInfos.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = playerController.RecommendPlayerInfos[i].UserId;
            }
            return BatchAddFriend(ids);
        }
        
        public int RemoveFriend(int friendId)
        {
            var msg = new RemoveFriendReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        public int AcceptAddFriend(int friendId)
        {
            var msg = new AcceptAddFriendReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        
        /// <summary>
        /// isQuiet travels to the server, and the response handler later hands the echoed value to
        /// OnRejectAddFriend.
        /// </summary>
        public int RejectAddFriend(int friendId, bool isQuiet)
        {
            var msg = new RejectAddFriendReqMsg { FriendId = friendId, IsQuiet = isQuiet};
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// condition is sent as-is. SearchResults changes only when a successful
        /// SearchFriendsRspMsg comes back, not when this call returns.
        /// </summary>
        public int SearchFriends(string condition)
        {
            var msg = new SearchFriendsReqMsg { Condition = condition };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// A successful response to this request makes the client try to join the room named in the
        /// response; see HandleTrackFriendRspMsg.
        /// </summary>
        public int TrackFriend(int friendId)
        {
            var msg = new TrackFriendReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// relation is sent with the request. The cached friend's Relation and RelationState change
        /// only when the response reports success.
        /// </summary>
        public int MakeFriendRelation(int friendId, FriendRelation relation)
        {
            var msg = new MakeFriendRelationReqMsg { FriendId = friendId, Relation = relation };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        public int AcceptFriendRelation(int friendId)
        {
            var msg = new AcceptFriendRelationReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        
        public int RejectFriendRelation(int friendId)
        {
            var msg = new RejectFriendRelationReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        
        public int RemoveFriendRelation(int friendId)
        {
            var msg = new RemoveFriendRelationReqMsg { FriendId = friendId };
            if (!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// Replaces the whole cache rather than merging, so friends missing from the message
        /// disappear. Dictionary.Add throws if the list holds two entries with the same FriendId.
        /// The callback gets no payload; listeners read Friends.
        /// </summary>
        private void HandleNotifyInitFriendsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyInitFriendsMsg>();
            _friends.Clear();
            foreach (var friend in msg.Friends)
            {
                _friends.Add(friend.FriendId, friend);
            }
            OnNotifyInitFriends?.Invoke(this);
        }

        /// <summary>
        /// On success, Remove followed by Add acts as an upsert: an entry with the same FriendId is
        /// replaced, and a new one is inserted. Without the Remove, Add would throw on an existing
        /// key. The callback fires on failure too, with the friend object the server sent.
        /// </summary>
        private void HandleAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<AddFriendRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                _friends.Remove(rsp.Friend.FriendId);
                _friends.Add(rsp.Friend.FriendId, rsp.Friend);    
            }
            OnAddFriend?.Invoke(this, rsp.ErrorCode, rsp.Friend);
        }

        /// <summary>
        /// Applies the same upsert to every friend in the list, but only when the whole batch
        /// reports 0. On failure, nothing is cached and listeners still receive the list.
        /// </summary>
        private void HandleBatchAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<BatchAddFriendRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                foreach (var friend in rsp.Friends)
                {
                    _friends.Remove(friend.FriendId);
                    _friends.Add(friend.FriendId, friend);
                }
            }
            OnBatchAddFriend?.Invoke(this, rsp.ErrorCode, rsp.Friends);
        }

        /// <summary>
        /// Carries no error code, so the friend is always upserted into the cache before the
        /// callback runs.
        /// </summary>
        private void HandleNotifyFriendAddedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendAddedByMsg>();
            _friends.Remove(msg.Friend.FriendId);
            _friends.Add(msg.Friend.FriendId, msg.Friend);
            OnNotifyFriendAddedBy?.Invoke(this, msg.Friend);
        }
        
        /// <summary>
        /// The callback fires only if the friend is still cached; for an unknown id nothing
        /// happens, whatever the error code. The friend object is taken out before removal, so
        /// listeners still get it after a successful remove.
        /// </summary>
        private void HandleRemoveFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<RemoveFriendRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    _friends.Remove(rsp.FriendId);   
                }
                OnRemoveFriend?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Removes the cached friend and passes the removed object to listeners; ids not in the
        /// cache are ignored.
        /// </summary>
        private void HandleNotifyFriendRemovedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendRemovedByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                _friends.Remove(msg.FriendId);
                OnNotifyFriendRemovedBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// Only a successful response moves the friend's State to Normal; a failure leaves the
        /// state as it was but still raises the callback.
        /// </summary>
        private void HandleAcceptAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<AcceptAddFriendRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    friend.State = FriendState.Normal;
                }
                OnAcceptAddFriend?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Sets State to Normal without any error check, since a notification has no error code.
        /// </summary>
        private void HandleNotifyAddFriendAcceptedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyAddFriendAcceptedByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.State = FriendState.Normal;
                OnNotifyAddFriendAcceptedBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// On success the friend is dropped from the cache; the callback still gets the friend
        /// object and the IsQuiet flag from the response.
        /// </summary>
        private void HandleRejectAddFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<RejectAddFriendRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    _friends.Remove(rsp.FriendId);   
                }
                OnRejectAddFriend?.Invoke(this, rsp.ErrorCode, friend, rsp.IsQuiet);
            }
        }

        /// <summary>
        /// Removes the friend and hands listeners the removed object with the IsQuiet flag from the
        /// notification.
        /// </summary>
        private void HandleNotifyAddFriendRejectedByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyAddFriendRejectedByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                _friends.Remove(msg.FriendId);
                OnNotifyAddFriendRejectedBy?.Invoke(this, friend, msg.IsQuiet);
            }
        }

        /// <summary>
        /// The new remark comes from the response, not from local state, and is written only on
        /// success.
        /// </summary>
        private void HandleModifyFriendRemarkRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<ModifyFriendRemarkRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    friend.Remark = rsp.Remark;
                }
                OnModifyFriendRemark?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// On success the old results are cleared before the new ones are appended, so results
        /// never pile up across searches. The callback carries only the error code; listeners read
        /// SearchResults.
        /// </summary>
        private void HandleSearchFriendsRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<SearchFriendsRspMsg>();
            if (rsp.ErrorCode == 0)
            {
                _searchResults.Clear();
                _searchResults.AddRange(rsp.Results);
            }
            OnSearchFriends?.Invoke(this, rsp.ErrorCode);
        }

        /// <summary>
        /// On a successful response, the error code is overwritten with the result of
        /// RoomManager.JoinRoom for the returned RoomId, so listeners see the outcome of the join
        /// attempt. For example, if the server returns 0 and JoinRoom returns a nonzero code,
        /// OnTrackFriend receives that nonzero code. Nothing fires if the friend is not cached.
        /// </summary>
        private void HandleTrackFriendRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<TrackFriendRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    rsp.ErrorCode = RoomManager.Instance.JoinRoom(rsp.RoomId);
                }
                OnTrackFriend?.Invoke(this, rsp.ErrorCode, friend);
            }
        }
        
        /// <summary>
        /// Relation and RelationState are copied from the response only when the error code is 0.
        /// </summary>
        private void HandleMakeFriendRelationRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<MakeFriendRelationRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                if (rsp.ErrorCode == 0)
                {
                    friend.Relation = rsp.Relation;
                    friend.RelationState = rsp.RelationState;
                }
                OnMakeFriendRelation?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Copies Relation and RelationState from the notification onto the cached friend before
        /// telling listeners.
        /// </summary>
        private void HandleNotifyMakeFriendRelationByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyMakeFriendRelationByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.Relation = msg.Relation;
                friend.RelationState = msg.RelationState;
                OnNotifyMakeFriendRelationBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// Copies Relation and RelationState from the response whatever the error code, then passes
        /// that code to the callback.
        /// </summary>
        private void HandleAcceptFriendRelationRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<AcceptFriendRelationRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                friend.Relation = rsp.Relation;
                friend.RelationState = rsp.RelationState;
                OnAcceptFriendRelation?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Applies the accepted relation and its state from the notification to the cached friend.
        /// </summary>
        private void HandleNotifyAcceptedFriendRelationByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyAcceptedFriendRelationByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.Relation = msg.Relation;
                friend.RelationState = msg.RelationState;
                OnNotifyAcceptedFriendRelationBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// Only RelationState is copied, whatever the error code; Relation keeps its earlier value.
        /// </summary>
        private void HandleRejectFriendRelationRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<RejectFriendRelationRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                friend.RelationState = rsp.RelationState;
                OnRejectFriendRelation?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Updates RelationState only, leaving Relation unchanged.
        /// </summary>
        private void HandleNotifyRejectedFriendRelationByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRejectedFriendRelationByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.RelationState = msg.RelationState;
                OnNotifyRejectedFriendRelationBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// Writes RelationState from the response whatever the error code; Relation itself is left
        /// as it was.
        /// </summary>
        private void HandleRemoveFriendRelationRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<RemoveFriendRelationRspMsg>();
            if (_friends.TryGetValue(rsp.FriendId, out var friend))
            {
                friend.RelationState = rsp.RelationState;
                OnRemoveFriendRelation?.Invoke(this, rsp.ErrorCode, friend);
            }
        }

        /// <summary>
        /// Takes the new RelationState from the notification; Relation is not touched.
        /// </summary>
        private void HandleNotifyRemovedFriendRelationByMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyRemovedFriendRelationByMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.RelationState = msg.RelationState;
                OnNotifyRemovedFriendRelationBy?.Invoke(this, friend);
            }
        }

        /// <summary>
        /// Replaces the friend's Info object as a whole with the one in the notification rather
        /// than merging fields.
        /// </summary>
        private void HandleNotifyFriendInfoChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyFriendInfoChangedMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.Info = msg.Info;
                OnNotifyFriendInfoChanged?.Invoke(this, friend);
            }
        }
        
        private void HandleNotifyFriendIntimacyChangedMsg(INetClientService service, NetPackage package)
        {

            // Overwrites Intimacy with the value from the notification rather than adding to it.
            var msg = package.GetMessage<NotifyFriendIntimacyChangedMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                friend.Intimacy = msg.Intimacy;
                OnNotifyFriendIntimacyChanged?.Invoke(this, friend);
            }
        }

        private void HandleNotifyFriendOnlineHintMsg(INetClientService service, NetPackage package)
        {
            // Changes no cached state; it only filters the hint down to friends in the cache
            // before raising the callback.
            var msg = package.GetMessage<NotifyFriendOnlineHintMsg>();
            if (_friends.TryGetValue(msg.FriendId, out var friend))
            {
                OnNotifyFriendOnlineHint?.Invoke(this, friend);
            }
        }
        
        /// <summary>
        /// Keyed by Friend.FriendId. Handlers add, replace and remove entries here, and the stored
        /// Friend objects are mutated in place.
        /// </summary>
        private readonly Dictionary<int, Models.Friend> _friends = new Dictionary<int, Models.Friend>();
        /// <summary>
        /// A list, not a dictionary, so it keeps the order of rsp.Results as the server sent them.
        /// </summary>
        private readonly List<PlayerInfo> _searchResults = new List<PlayerInfo>();
    }
}
