// Stand-in for the game's servers: the friend handlers (lists, search, add, accept, reject, remove, track, relations, stamina gifts, intimacy, blocks).
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        private const int MaxSearchResults = 20;
        /// <summary>
        /// The stamina of one gift before the intimacy level's GivePowerAddition (the friend view's hint says 1).
        /// </summary>
        private const int GivePowerAmount = 1;

        private readonly SocialState _social = new SocialState();

        /// <summary>
        /// The friends and blocks; read it inside WithState's lock when the server is running.
        /// </summary>
        public SocialState Social => _social;

        /// <summary>
        /// Adds intimacy between two friends and tells both (for tests and tools; likes, fights and chats add it too).
        /// </summary>
        public void AddFriendIntimacy(int userId, int friendId, int amount)
        {
            lock (_lock)
                AddIntimacy(userId, friendId, amount);
        }

        private void RegisterFriendHandlers()
        {
            On<AddFriendReqMsg>((session, req) =>
            {
                var code = AddFriend(session.UserId, req.FriendId, out var friend);
                session.Send(new AddFriendRspMsg { ErrorCode = code, Friend = friend });
            });
            On<BatchAddFriendReqMsg>((session, req) =>
            {
                var friends = new List<Friend>();
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : 0;
                foreach (var id in code == 0 ? req.FriendIds ?? new int[0] : new int[0])
                {
                    if (AddFriend(session.UserId, id, out var friend) == 0)
                        friends.Add(friend);
                }
                session.Send(new BatchAddFriendRspMsg { ErrorCode = code, Friends = friends });
            });
            On<AcceptAddFriendReqMsg>((session, req) =>
            {
                var code = Answer(session.UserId, req.FriendId, FriendState.ExpectAdd, out var mine, out var theirs);
                if (code == 0)
                {
                    mine.State = theirs.State = FriendState.Normal;
                    SendTo(req.FriendId, new NotifyAddFriendAcceptedByMsg { FriendId = session.UserId });
                }
                session.Send(new AcceptAddFriendRspMsg { ErrorCode = code, FriendId = req.FriendId });
            });
            On<RejectAddFriendReqMsg>((session, req) =>
            {
                var code = Answer(session.UserId, req.FriendId, FriendState.ExpectAdd, out _, out _);
                if (code == 0)
                {
                    Unfriend(session.UserId, req.FriendId);
                    SendTo(req.FriendId, new NotifyAddFriendRejectedByMsg { FriendId = session.UserId, IsQuiet = req.IsQuiet });
                }
                session.Send(new RejectAddFriendRspMsg { ErrorCode = code, FriendId = req.FriendId, IsQuiet = req.IsQuiet });
            });
            On<RemoveFriendReqMsg>((session, req) =>
            {
                var code = _social.FindFriend(session.UserId, req.FriendId) == null ? SocialErrorCode.NotFriend : 0;
                if (code == 0)
                {
                    Unfriend(session.UserId, req.FriendId);
                    SendTo(req.FriendId, new NotifyFriendRemovedByMsg { FriendId = session.UserId });
                }
                session.Send(new RemoveFriendRspMsg { ErrorCode = code, FriendId = req.FriendId });
            });
            On<SearchFriendsReqMsg>((session, req) => session.Send(new SearchFriendsRspMsg
            {
                ErrorCode = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : 0,
                Results = SearchPlayers(session.UserId, (req.Condition ?? string.Empty).Trim()).Select(PlayerInfoOf).ToList(),
            }));
            On<TrackFriendReqMsg>((session, req) =>
            {
                var friend = _social.FindFriend(session.UserId, req.FriendId);
                var roomId = RoomIdOf(req.FriendId);
                session.Send(new TrackFriendRspMsg
                {
                    ErrorCode = friend == null || friend.State != FriendState.Normal ? SocialErrorCode.NotFriend : roomId < 0 ? SocialErrorCode.FriendNotInRoom : 0,
                    FriendId = req.FriendId,
                    RoomId = roomId,
                });
            });
            RegisterFriendRelationHandlers();
            On<GivePowerToFriendReqMsg>(HandleGivePowerToFriend);
            On<AcceptPowerFromFriendReqMsg>(HandleAcceptPowerFromFriend);
            On<AddBlockReqMsg>((session, req) =>
            {
                var target = req.BlockId == session.UserId ? null : _state.FindPlayer(req.BlockId);
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : target == null ? SocialErrorCode.PlayerNotFound
                    : _social.IsBlocking(session.UserId, req.BlockId) ? SocialErrorCode.AlreadyBlocked : 0;
                Block block = null;
                if (code == 0)
                {
                    block = new Block { UserId = session.UserId, BlockId = req.BlockId, Info = PlayerInfoOf(target) };
                    _social.BlocksOf(session.UserId).Add(req.BlockId, block);
                }
                session.Send(new AddBlockRspMsg { ErrorCode = code, Block = block ?? new Block { UserId = session.UserId, BlockId = req.BlockId } });
            });
            On<RemoveBlockReqMsg>((session, req) => session.Send(new RemoveBlockRspMsg
            {
                ErrorCode = _social.BlocksOf(session.UserId).Remove(req.BlockId) ? 0 : SocialErrorCode.NotFriend,
                BlockId = req.BlockId,
            }));
        }

        /// <summary>
        /// What a player gets on entering the game: his friends and blocks (NotifyInitFriendsMsg, NotifyInitBlocksMsg),
        /// and his friends that he is online (their lists refresh; an online hint from the intimacy levels that give one).
        /// </summary>
        private void SendSocialLists(Session session)
        {
            var userId = session.UserId;
            var friends = _social.FriendsOf(userId).Values.ToList();
            foreach (var friend in friends)
                friend.Info = InfoOf(friend.FriendId);
            foreach (var block in _social.BlocksOf(userId).Values)
                block.Info = InfoOf(block.BlockId);
            session.Send(new NotifyInitFriendsMsg { Friends = friends });
            session.Send(new NotifyInitBlocksMsg { Blocks = _social.BlocksOf(userId).Values.ToList() });

            TellFriendsInfo(userId);
            foreach (var friend in friends.Where(f => f.State == FriendState.Normal && IntimacyLevelOf(f.Intimacy)?.HasFriendOnlineHint == true))
                SendTo(friend.FriendId, new NotifyFriendOnlineHintMsg { FriendId = userId });
        }

        /// <summary>
        /// Tells a player's friends his info as it is now (on entering the game, and offline when his connection closes).
        /// </summary>
        private void TellFriendsInfo(int userId)
        {
            var info = InfoOf(userId);
            foreach (var friend in _social.FriendsOf(userId).Values.Where(f => f.State == FriendState.Normal))
                SendTo(friend.FriendId, new NotifyFriendInfoChangedMsg { FriendId = userId, Info = info });
        }

        private PlayerInfo InfoOf(int userId)
        {
            var player = _state.FindPlayer(userId);
            return player == null ? new PlayerInfo { UserId = userId } : PlayerInfoOf(player);
        }

        /// <summary>
        /// A friend request: a record on each side (RequestAdd here, ExpectAdd there, told with NotifyFriendAddedByMsg).
        /// Asking a player who asked us first makes both friends at once, as his accept would.
        /// </summary>
        private int AddFriend(int userId, int friendId, out Friend friend)
        {
            friend = _social.FindFriend(userId, friendId);
            if (_state.FindPlayer(userId) == null)
                return ServerErrorCode.NotInGame;
            if (friendId == userId || _state.FindPlayer(friendId) == null)
                return SocialErrorCode.PlayerNotFound;
            if (friend != null)
            {
                if (friend.State == FriendState.ExpectAdd)
                {
                    friend.State = _social.FindFriend(friendId, userId).State = FriendState.Normal;
                    SendTo(friendId, new NotifyAddFriendAcceptedByMsg { FriendId = userId });
                    return 0;
                }
                return friend.State == FriendState.Normal ? SocialErrorCode.AlreadyFriend : SocialErrorCode.AlreadyRequested;
            }
            if (_social.IsBlocking(friendId, userId))
                return SocialErrorCode.Blocked;
            var max = Config.MiscInt("MaxFriendCount", 100);
            if (_social.FriendsOf(userId).Count >= max || _social.FriendsOf(friendId).Count >= max)
                return SocialErrorCode.TooManyFriends;

            friend = NewFriend(userId, friendId, FriendState.RequestAdd);
            SendTo(friendId, new NotifyFriendAddedByMsg { Friend = NewFriend(friendId, userId, FriendState.ExpectAdd) });
            return 0;
        }

        private Friend NewFriend(int userId, int friendId, FriendState state)
        {
            var friend = new Friend
            {
                UserId = userId,
                FriendId = friendId,
                State = state,
                Remark = string.Empty,
                AddTime = DateTime.Now,
                Info = InfoOf(friendId),
            };
            _social.FriendsOf(userId).Add(friendId, friend);
            return friend;
        }

        /// <summary>
        /// Both records of a pair, when this side's is in the given state.
        /// </summary>
        private int Answer(int userId, int friendId, FriendState state, out Friend mine, out Friend theirs)
        {
            mine = _social.FindFriend(userId, friendId);
            theirs = _social.FindFriend(friendId, userId);
            return mine == null || theirs == null || mine.State != state ? SocialErrorCode.NotFriend : 0;
        }

        private void Unfriend(int userId, int friendId)
        {
            _social.FriendsOf(userId).Remove(friendId);
            _social.FriendsOf(friendId).Remove(userId);
        }

        /// <summary>
        /// A user id (all digits) finds that player; other text finds the players whose nickname holds it.
        /// </summary>
        private IEnumerable<Player> SearchPlayers(int userId, string condition)
        {
            if (condition.Length == 0)
                return Enumerable.Empty<Player>();
            return _state.Players.Values
                .Where(p => p.UserId != userId && !string.IsNullOrEmpty(p.NickName)
                            && (p.UserId.ToString() == condition || p.NickName.IndexOf(condition, StringComparison.OrdinalIgnoreCase) >= 0))
                .Take(MaxSearchResults);
        }

        /// <summary>
        /// The room a player is in; -1 for none.
        /// </summary>
        private long RoomIdOf(int userId) => _rooms.RoomOf(userId)?.Id ?? -1;

        private IntimacyLevelItem IntimacyLevelOf(int intimacy)
        {
            var table = Config.Get("IntimacyLevelTable.json")?.ToObject<IntimacyLevelItem[]>();
            return table?.LastOrDefault(item => item.ThresholdIntimacy <= intimacy) ?? table?.FirstOrDefault();
        }

        private void AddIntimacy(int userId, int friendId, int amount)
        {
            foreach (var (a, b) in new[] { (userId, friendId), (friendId, userId) })
            {
                var friend = _social.FindFriend(a, b);
                if (friend == null)
                    continue;
                friend.Intimacy += amount;
                SendTo(a, new NotifyFriendIntimacyChangedMsg { FriendId = b, Intimacy = friend.Intimacy });
            }
        }

        private void RegisterFriendRelationHandlers()
        {
            // A proposal: Relation and RequestMake here, ExpectMake there; accepting makes both Normal; rejecting or
            // removing it leaves no relation (Undefined) on both sides.
            On<MakeFriendRelationReqMsg>((session, req) =>
            {
                var code = Answer(session.UserId, req.FriendId, FriendState.Normal, out var mine, out var theirs);
                if (code == 0 && (req.Relation <= FriendRelation.Friend || req.Relation >= FriendRelation.Count
                                  || mine.RelationState == FriendRelationState.RequestMake || mine.RelationState == FriendRelationState.ExpectMake))
                    code = SocialErrorCode.RelationRefused;
                if (code == 0)
                {
                    mine.Relation = theirs.Relation = req.Relation;
                    mine.RelationState = FriendRelationState.RequestMake;
                    theirs.RelationState = FriendRelationState.ExpectMake;
                    SendTo(req.FriendId, new NotifyMakeFriendRelationByMsg { FriendId = session.UserId, Relation = req.Relation, RelationState = theirs.RelationState });
                }
                session.Send(new MakeFriendRelationRspMsg { ErrorCode = code, FriendId = req.FriendId, Relation = req.Relation, RelationState = mine?.RelationState ?? 0 });
            });
            On<AcceptFriendRelationReqMsg>((session, req) =>
            {
                var code = RelationAnswer(session.UserId, req.FriendId, FriendRelationState.ExpectMake, FriendRelationState.Normal, out var mine);
                if (code == 0)
                    SendTo(req.FriendId, new NotifyAcceptedFriendRelationByMsg { FriendId = session.UserId, Relation = mine.Relation, RelationState = mine.RelationState });
                session.Send(new AcceptFriendRelationRspMsg { ErrorCode = code, FriendId = req.FriendId, Relation = mine?.Relation ?? 0, RelationState = mine?.RelationState ?? 0 });
            });
            On<RejectFriendRelationReqMsg>((session, req) =>
            {
                var code = RelationAnswer(session.UserId, req.FriendId, FriendRelationState.ExpectMake, FriendRelationState.Undefined, out var mine);
                if (code == 0)
                    SendTo(req.FriendId, new NotifyRejectedFriendRelationByMsg { FriendId = session.UserId, RelationState = mine.RelationState });
                session.Send(new RejectFriendRelationRspMsg { ErrorCode = code, FriendId = req.FriendId, RelationState = mine?.RelationState ?? 0 });
            });
            On<RemoveFriendRelationReqMsg>((session, req) =>
            {
                var code = RelationAnswer(session.UserId, req.FriendId, FriendRelationState.Normal, FriendRelationState.Undefined, out var mine);
                if (code == 0)
                    SendTo(req.FriendId, new NotifyRemovedFriendRelationByMsg { FriendId = session.UserId, RelationState = mine.RelationState });
                session.Send(new RemoveFriendRelationRspMsg { ErrorCode = code, FriendId = req.FriendId, RelationState = mine?.RelationState ?? 0 });
            });
        }

        /// <summary>
        /// Moves both records of a pair from one relation state to another, when this side's is in the first.
        /// </summary>
        private int RelationAnswer(int userId, int friendId, FriendRelationState from, FriendRelationState to, out Friend mine)
        {
            var code = Answer(userId, friendId, FriendState.Normal, out mine, out var theirs);
            if (code == 0 && mine.RelationState != from)
                code = SocialErrorCode.RelationRefused;
            if (code == 0)
                mine.RelationState = theirs.RelationState = to;
            return code;
        }

        /// <summary>
        /// One gift a friend (GivePowerAmount plus the intimacy level's GivePowerAddition), at most
        /// Misc.MaxGivePowerToFriendTimes friends; both sides' FriendPowerRecords (keyed by the other's id) are synced.
        /// </summary>
        private void HandleGivePowerToFriend(Session session, GivePowerToFriendReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = Answer(session.UserId, req.FriendId, FriendState.Normal, out var friend, out _);
            var amount = 0;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (code == 0 && (player.FriendPowerRecords.TryGetValue(req.FriendId, out var given) && given.GivenPower > 0
                                   || player.FriendPowerRecords.Values.Count(r => r.GivenPower > 0) >= Config.MiscInt("MaxGivePowerToFriendTimes", 0)))
                code = SocialErrorCode.CannotGivePower;
            if (code == 0)
            {
                amount = GivePowerAmount + (IntimacyLevelOf(friend.Intimacy)?.GivePowerAddition ?? 0);
                ChangePowerRecord(player, req.FriendId, r => r.GivenPower += amount, nameof(FriendPowerRecord.GivenPower));
                ChangePowerRecord(_state.FindPlayer(req.FriendId), session.UserId, r => r.AcceptablePower += amount, nameof(FriendPowerRecord.AcceptablePower));
            }
            session.Send(new GivePowerToFriendRspMsg { ErrorCode = code, FriendId = req.FriendId, GivenPower = amount });
        }

        private void HandleAcceptPowerFromFriend(Session session, AcceptPowerFromFriendReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var amount = player != null && player.FriendPowerRecords.TryGetValue(req.FriendId, out var record) ? record.AcceptablePower : 0;
            var code = player == null ? ServerErrorCode.NotInGame : amount <= 0 ? SocialErrorCode.NoPowerToAccept : 0;
            if (code == 0)
            {
                ChangePowerRecord(player, req.FriendId, r => r.AcceptablePower = 0, nameof(FriendPowerRecord.AcceptablePower));
                ChangePowerRecord(player, req.FriendId, r => r.AcceptedPower += amount, nameof(FriendPowerRecord.AcceptedPower));
                player.Power += amount;
                SendTo(player.UserId, new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Power), Value = player.Power, Index = -1 });
            }
            session.Send(new AcceptPowerFromFriendRspMsg { ErrorCode = code, FriendId = req.FriendId, AcceptedPower = code == 0 ? amount : 0 });
        }

        /// <summary>
        /// Changes one member of the player's record for a friend (made, and sent whole, when new) and syncs it.
        /// </summary>
        private void ChangePowerRecord(Player player, int friendId, Action<FriendPowerRecord> change, string member)
        {
            ChangeSyncRecord(player, nameof(Player.FriendPowerRecords), player.FriendPowerRecords, friendId,
                () => new FriendPowerRecord { UserId = player.UserId, FriendId = friendId }, change, member);
        }

        /// <summary>
        /// Changes one member of one of the player's synced records, keyed by the other player's id (made by create,
        /// and sent whole, when new) and syncs it.
        /// </summary>
        private void ChangeSyncRecord<T>(Player player, string property, IntKeySyncDictionary<T> records, int key, Func<T> create, Action<T> change, string member)
            where T : class, IClientSyncObject
        {
            if (!records.TryGetValue(key, out var record))
            {
                record = create();
                record.SyncId = _state.NewSyncId();
                change(record);
                records.Add(key, record);
                SendTo(player.UserId, new ClientSyncIntKeyDictionaryAddMsg
                {
                    SyncId = player.SyncId, PropertyName = property, Key = key, ObjectBytes = MessagePackSerializer.Serialize(record),
                });
                return;
            }
            change(record);
            SendTo(player.UserId, new ClientSyncUpdateMsg
            {
                SyncId = record.SyncId, PropertyName = member, Value = typeof(T).GetProperty(member).GetValue(record), Index = -1,
            });
        }
    }
}
