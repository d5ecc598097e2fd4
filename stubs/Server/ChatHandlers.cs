// Stand-in for the game's servers: the chat handlers (to a player, room, world, family and fight), which deliver a message to its receivers.
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;

namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterChatHandlers()
        {
            On<SendChatToPlayerMsg>((session, req) => Chat(session, ChatType.Player, req.Content, sender =>
                _sessions.Any(s => s.UserId == req.ReceiverId && s.UserId != 0) ? new[] { req.ReceiverId } : null, ChatErrorCode.ReceiverOffline));
            On<SendChatToWorldMsg>((session, req) => Chat(session, ChatType.World, req.Content,
                sender => _sessions.Where(s => _state.FindPlayer(s.UserId) != null).Select(s => s.UserId).Distinct(), 0));
            On<SendChatToFamilyMsg>((session, req) => Chat(session, ChatType.Family, req.Content, sender => sender.FamilyId == 0 ? null
                : _state.Players.Values.Where(p => p.FamilyId == sender.FamilyId).Select(p => p.UserId), ChatErrorCode.NotInFamily));
            On<SendChatToRoomMsg>((session, req) => Chat(session, ChatType.Room, req.Content, sender => RoomMembersOf(sender.UserId), ChatErrorCode.NotInRoom));
            On<SendChatToFightMsg>((session, req) => Chat(session, ChatType.Fight, req.Content, sender => FightMembersOf(sender.UserId), ChatErrorCode.NotInFight));
        }

        /// <summary>
        /// Sends the message, its illegal words masked as the client masks them, to the receivers; a refused send is
        /// answered with SendChatFailMsg (no player, empty text, or no receivers: errorCode).
        /// </summary>
        private void Chat(Session session, ChatType type, string content, System.Func<Player, IEnumerable<int>> receiversOf, int errorCode)
        {
            var sender = _state.FindPlayer(session.UserId);
            var receivers = sender == null || string.IsNullOrWhiteSpace(content) ? null : receiversOf(sender);
            if (receivers == null)
            {
                session.Send(new SendChatFailMsg { ErrorCode = sender == null ? ServerErrorCode.NotInGame : string.IsNullOrWhiteSpace(content) ? ServerErrorCode.InvalidArgument : errorCode });
                return;
            }
            var message = new ChatMessage { ChatType = type, Content = MaskIllegalWords(content) };
            message.Sender.CopyFrom(sender);
            foreach (var userId in receivers.ToList())
                SendTo(userId, new ReceiveChatMessageMsg { Message = message });
        }
    }
}
