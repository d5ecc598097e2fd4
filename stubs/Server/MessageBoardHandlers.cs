// Stand-in for the game's servers: the message board handlers (send, latest and more items, read, remove, clear, another player's items, like, make top).
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterMessageBoardHandlers()
        {
            On<MessageBoardSendReqMsg>((session, req) => session.Send(new MessageBoardSendRspMsg { ErrorCode = SendToMessageBoard(session.UserId, req.ReceiverId, req.Content) }));
            On<MessageBoardGetLatestReceivedItemsReqMsg>((session, req) =>
            {
                var board = _chat.BoardOf(session.UserId);
                session.Send(new MessageBoardGetLatestReceivedItemsRspMsg
                {
                    ErrorCode = 0,
                    Items = PageOf(board, 0, session.UserId),
                    ReadItemId = _chat.ReadItemIds.TryGetValue(session.UserId, out var read) ? read : 0,
                });
            });
            On<MessageBoardGetMoreReceivedItemsReqMsg>((session, req) => session.Send(new MessageBoardGetMoreReceivedItemsRspMsg
            {
                ErrorCode = 0,
                Items = PageOf(_chat.BoardOf(session.UserId), req.ItemId, session.UserId),
            }));
            On<MessageBoardReadLatestReceivedItemsReqMsg>((session, req) =>
            {
                if (!_chat.ReadItemIds.TryGetValue(session.UserId, out var read) || read < req.ItemId)
                    _chat.ReadItemIds[session.UserId] = req.ItemId;
                session.Send(new MessageBoardReadLatestReceivedItemsRspMsg { ErrorCode = 0 });
            });
            On<MessageBoardRemoveReceivedItemReqMsg>((session, req) => session.Send(new MessageBoardRemoveReceivedItemRspMsg
            {
                ErrorCode = _chat.BoardOf(session.UserId).RemoveAll(i => i.Id == req.ItemId) > 0 ? 0 : ChatErrorCode.MessageBoardItemNotFound,
                ItemId = req.ItemId,
            }));
            On<MessageBoardClearReceivedItemsReqMsg>((session, req) =>
            {
                _chat.BoardOf(session.UserId).RemoveAll(i => !i.IsTop);
                session.Send(new MessageBoardClearReceivedItemsRspMsg { ErrorCode = 0 });
            });
            On<MessageBoardGetMoreOtherReceivedItemsReqMsg>((session, req) => session.Send(new MessageBoardGetMoreOtherReceivedItemsRspMsg
            {
                ErrorCode = _state.FindPlayer(req.UserId) == null ? SocialErrorCode.PlayerNotFound : 0,
                UserId = req.UserId,
                Items = PageOf(_chat.BoardOf(req.UserId), req.ItemId, session.UserId),
            }));
            On<MessageBoardLikeReqMsg>((session, req) => session.Send(new MessageBoardLikeRspMsg
            {
                ErrorCode = LikeMessageBoardItem(session.UserId, req.TargetId, req.ItemId),
                TargetId = req.TargetId,
                ItemId = req.ItemId,
            }));
            On<MessageBoardMakeTopReqMsg>((session, req) =>
            {
                var board = _chat.BoardOf(session.UserId);
                var found = board.Any(i => i.Id == req.ItemId);
                if (found)
                {
                    foreach (var item in board)
                        item.IsTop = item.Id == req.ItemId;
                }
                session.Send(new MessageBoardMakeTopRspMsg { ErrorCode = found ? 0 : ChatErrorCode.MessageBoardItemNotFound, ItemId = req.ItemId });
            });
        }

        /// <summary>
        /// A new item on the receiver's board, its illegal words masked, within the sender's sent times (his
        /// MessageBoardLimits, keyed by the receiver, are synced).
        /// </summary>
        private int SendToMessageBoard(int userId, int receiverId, string content)
        {
            var sender = _state.FindPlayer(userId);
            if (sender == null)
                return ServerErrorCode.NotInGame;
            if (_state.FindPlayer(receiverId) == null)
                return SocialErrorCode.PlayerNotFound;
            if (string.IsNullOrWhiteSpace(content))
                return ServerErrorCode.InvalidArgument;
            if (sender.GetMessageBoardTotalSentTimes() >= Config.MiscInt("MaxMessageBoardTotalSentTimes", 0)
                || sender.MessageBoardLimits.TryGetValue(receiverId, out var limit) && limit.SentTimes >= Config.MiscInt("MaxMessageBoardEveryoneSentTimes", 0))
                return ChatErrorCode.MessageBoardSentTimesUsedUp;

            _chat.BoardOf(receiverId).Add(new MessageBoardItem
            {
                Id = _chat.NewItemId(),
                UserId = userId,
                NickName = sender.NickName,
                HeadIcon = sender.HeadIcon,
                HeadFrame = sender.HeadFrame,
                Sex = sender.Sex,
                Content = MaskIllegalWords(content),
                Time = System.DateTime.Now,
            });
            ChangeMessageBoardLimit(sender, receiverId, l => l.SentTimes++, nameof(MessageBoardLimit.SentTimes));
            return 0;
        }

        /// <summary>
        /// One like an item a player, within Misc's like counts (kept in his MessageBoardLimits by board owner).
        /// </summary>
        private int LikeMessageBoardItem(int userId, int targetId, long itemId)
        {
            var player = _state.FindPlayer(userId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            var item = _chat.BoardOf(targetId).FirstOrDefault(i => i.Id == itemId);
            if (item == null)
                return ChatErrorCode.MessageBoardItemNotFound;
            if (!_chat.Likers.TryGetValue(itemId, out var likers))
                _chat.Likers.Add(itemId, likers = new HashSet<int>());
            if (likers.Contains(userId)
                || player.MessageBoardLimits.Values.Sum(l => l.LikeCount) >= Config.MiscInt("MaxMessageBoardTotalLikeCount", 0)
                || player.MessageBoardLimits.TryGetValue(targetId, out var limit) && limit.LikeCount >= Config.MiscInt("MaxMessageBoardEveryoneLikeCount", 0))
                return ChatErrorCode.MessageBoardCannotLike;

            likers.Add(userId);
            item.LikeCount++;
            ChangeMessageBoardLimit(player, targetId, l => l.LikeCount++, nameof(MessageBoardLimit.LikeCount));
            return 0;
        }

        private void ChangeMessageBoardLimit(Player player, int targetId, System.Action<MessageBoardLimit> change, string member)
        {
            ChangeSyncRecord(player, nameof(Player.MessageBoardLimits), player.MessageBoardLimits, targetId,
                () => new MessageBoardLimit { UserId = player.UserId, TargetId = targetId }, change, member);
        }

        /// <summary>
        /// A page of a board as the viewer sees it (HasLiked is his): the top item and the newest items below
        /// itemId (0: from the newest), at most Misc.MaxGetMessageBoardItemCount.
        /// </summary>
        private List<MessageBoardItem> PageOf(List<MessageBoardItem> board, long itemId, int viewerId)
        {
            var items = board.Where(i => i.IsTop && itemId == 0)
                .Concat(board.Where(i => !i.IsTop && (itemId == 0 || i.Id < itemId)).OrderByDescending(i => i.Id)
                    .Take(Config.MiscInt("MaxGetMessageBoardItemCount", 50)));
            return items.Select(i => new MessageBoardItem
            {
                Id = i.Id, UserId = i.UserId, NickName = i.NickName, HeadIcon = i.HeadIcon, HeadFrame = i.HeadFrame, Sex = i.Sex,
                Content = i.Content, Timestamp = i.Timestamp, LikeCount = i.LikeCount, IsTop = i.IsTop,
                HasLiked = _chat.Likers.TryGetValue(i.Id, out var likers) && likers.Contains(viewerId),
            }).ToList();
        }
    }
}
