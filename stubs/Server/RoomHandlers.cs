// Stand-in for the game's servers: the room handlers (create, rebuild, join, leave, kick, ready, seats, invitations, board file, restore, start) and matching.
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        private readonly RoomState _rooms = new RoomState();

        private void RegisterRoomHandlers()
        {
            RoomMembersOf = userId => _rooms.RoomOf(userId) is Room room ? MembersOf(room) : null;
            On<AddRoomReqMsg>((session, req) =>
            {
                var player = _state.FindPlayer(session.UserId);
                var scheme = SchemeOf(req.SchemeName);
                var code = player == null ? ServerErrorCode.NotInGame
                    : _rooms.RoomOf(session.UserId) != null ? RoomErrorCode.AlreadyInRoom
                    : _rooms.Matching.ContainsKey(session.UserId) ? RoomErrorCode.AlreadyMatching
                    : scheme == null || MapOf(req.MapName) == null ? RoomErrorCode.NotFound : 0;
                Room room = null;
                if (code == 0)
                {
                    room = NewRoom(_rooms.NewRoomId(), req.SchemeName, scheme, req.MapName, req.Option);
                    _rooms.Rooms.Add(room.Id, room);
                    Seat(room, room.GetJoinableMember(), player, true);
                }
                session.Send(new AddRoomRspMsg { ErrorCode = code, Room = room });
            });
            On<RebuildRoomReqMsg>(HandleRebuildRoom);
            On<JoinRoomReqMsg>(HandleJoinRoom);
            On<LeaveRoomReqMsg>((session, req) =>
            {
                var room = _rooms.RoomOf(session.UserId);
                session.Send(new LeaveRoomRspMsg { ErrorCode = room == null ? RoomErrorCode.NotInRoom : 0 });
                if (room != null)
                    Leave(room, session.UserId, false);
            });
            On<KickoutRoomMemberReqMsg>((session, req) =>
            {
                var room = _rooms.RoomOf(session.UserId);
                var code = OwnerCheck(room, session.UserId);
                if (code == 0 && (req.KickedoutUserId == session.UserId || _rooms.RoomOf(req.KickedoutUserId) != room))
                    code = RoomErrorCode.NotFound;
                session.Send(new KickoutRoomMemberRspMsg { ErrorCode = code });
                if (code == 0)
                    Leave(room, req.KickedoutUserId, true);
            });
            On<MakeRoomMemberReadyReqMsg>((session, req) => session.Send(new MakeRoomMemberReadyRspMsg { ErrorCode = MakeReady(session.UserId, RoomMemberState.Ready) }));
            On<MakeRoomMemberNotReadyReqMsg>((session, req) => session.Send(new MakeRoomMemberNotReadyRspMsg { ErrorCode = MakeReady(session.UserId, RoomMemberState.NotReady) }));
            On<MoveToRoomMemberReqMsg>(HandleMoveTo);
            On<InviteRoomReqMsg>(HandleInvite);
            On<RejectInviteRoomReqMsg>((session, req) =>
            {
                var key = (req.RoomId, session.UserId);
                var code = _rooms.Invites.TryGetValue(key, out var inviter) && inviter == req.RejectedUserId ? 0 : RoomErrorCode.NotInvited;
                session.Send(new RejectInviteRoomRspMsg { ErrorCode = code });
                if (code != 0)
                    return;
                _rooms.Invites.Remove(key);
                SendTo(inviter, new NotifyRejectedInviteByRoomMsg
                {
                    Info = new RoomRejectInviteInfo { UserId = session.UserId, NickName = _state.FindPlayer(session.UserId)?.NickName, RoomId = req.RoomId },
                });
            });
            On<SelectRoomLineGridFileReqMsg>(HandleSelectLineGridFile);
            On<RestoreRoomReqMsg>((session, req) =>
            {
                var room = _rooms.RoomOf(session.UserId);
                session.Send(new RestoreRoomRspMsg { ErrorCode = room == null ? RoomErrorCode.NotInRoom : 0, Room = room });
            });
            On<StartRoomFightReqMsg>((session, req) =>
            {
                // The fight itself is started by the fight handlers; this answers whether the room may start it.
                var room = _rooms.RoomOf(session.UserId);
                var code = OwnerCheck(room, session.UserId);
                if (code == 0)
                    code = SchemeOf(room.SchemeName)?.Value<bool>("CanFight") != true ? RoomErrorCode.SchemeRefused
                        : !room.IsReady || room.JoinedMemberCount < 2 ? RoomErrorCode.NotReady : 0;
                session.Send(new StartRoomFightRspMsg { ErrorCode = code });
                if (code == 0)
                    StartFight(room.MapName, MembersOf(room).ToList());
            });
            RegisterMatchHandlers();
        }

        private void HandleRebuildRoom(Session session, RebuildRoomReqMsg req)
        {
            var old = _rooms.RoomOf(session.UserId);
            var scheme = SchemeOf(req.SchemeName);
            var code = OwnerCheck(old, session.UserId);
            if (code == 0)
                code = scheme == null || MapOf(req.MapName) == null ? RoomErrorCode.NotFound
                    : _rooms.Matching.ContainsKey(session.UserId) ? RoomErrorCode.AlreadyMatching : 0;
            if (code == 0)
            {
                // The members keep their places in order, the owner first; those the new layout has no seat for leave.
                var members = MembersOf(old).OrderBy(id => id == session.UserId ? 0 : 1).ToList();
                var room = NewRoom(old.Id, req.SchemeName, scheme, req.MapName, req.Option);
                foreach (var userId in members.Skip(room.MemberCount))
                    Leave(old, userId, false);
                _rooms.Rooms[room.Id] = room;
                foreach (var userId in members.Take(room.MemberCount))
                    Seat(room, room.GetJoinableMember(), _state.FindPlayer(userId), userId == session.UserId);
                foreach (var userId in MembersOf(room))
                    SendTo(userId, new NotifyRebuildRoomMsg { Room = room });
            }
            session.Send(new RebuildRoomRspMsg { ErrorCode = code });
        }

        private void HandleJoinRoom(Session session, JoinRoomReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            _rooms.Rooms.TryGetValue(req.RoomId, out var room);
            var code = player == null ? ServerErrorCode.NotInGame
                : _rooms.RoomOf(session.UserId) != null ? RoomErrorCode.AlreadyInRoom
                : room == null ? RoomErrorCode.NotFound : 0;
            RoomMember seat = null;
            if (code == 0)
            {
                // A union or index of -1 takes the first free seat.
                seat = req.Union >= 0 && req.Index >= 0 ? room.GetTeamByUnion(req.Union)?.GetMember(req.Index) : room.GetJoinableMember();
                code = room.IsFull ? RoomErrorCode.RoomFull
                    : seat == null || seat.State != RoomMemberState.Empty || MembersOf(room).Any(_rooms.Matching.ContainsKey) ? RoomErrorCode.SeatRefused : 0;
            }
            if (code == 0)
            {
                var notify = new NotifyJoinRoomMsg
                {
                    TeamIndex = seat.Team.Index,
                    MemberIndex = seat.Index,
                    UserId = player.UserId,
                    Info = PlayerInfoOf(player),
                    State = RoomMemberState.NotReady,
                };
                foreach (var userId in MembersOf(room))
                    SendTo(userId, notify);
                Seat(room, seat, player, false);
                _rooms.Invites.Remove((room.Id, player.UserId));
            }
            session.Send(new JoinRoomRspMsg { ErrorCode = code, Room = code == 0 ? room : null });
        }

        private void HandleMoveTo(Session session, MoveToRoomMemberReqMsg req)
        {
            var room = _rooms.RoomOf(session.UserId);
            var from = room?.GetMemberByUserId(session.UserId);
            var to = room?.GetTeamByUnion(req.Union)?.GetMember(req.Index);
            var code = room == null ? RoomErrorCode.NotInRoom : to == null || to.State != RoomMemberState.Empty ? RoomErrorCode.SeatRefused : 0;
            session.Send(new MoveToRoomMemberRspMsg { ErrorCode = code });
            if (code != 0)
                return;
            var notify = new NotifyMoveToRoomMemberMsg { FromTeamIndex = from.Team.Index, FromMemberIndex = from.Index, ToTeamIndex = to.Team.Index, ToMemberIndex = to.Index };
            to.CopyFrom(from);
            from.Clear();
            foreach (var userId in MembersOf(room))
                SendTo(userId, notify);
        }

        private void HandleInvite(Session session, InviteRoomReqMsg req)
        {
            var room = _rooms.RoomOf(session.UserId);
            var code = room == null ? RoomErrorCode.NotInRoom
                : req.InvitedUserId == session.UserId || _state.FindPlayer(req.InvitedUserId) == null ? RoomErrorCode.NotFound
                : _rooms.RoomOf(req.InvitedUserId) == room ? RoomErrorCode.AlreadyInRoom
                : room.IsFull ? RoomErrorCode.RoomFull : 0;
            session.Send(new InviteRoomRspMsg { ErrorCode = code });
            if (code != 0)
                return;
            _rooms.Invites[(room.Id, req.InvitedUserId)] = session.UserId;
            SendTo(req.InvitedUserId, new NotifyInvitedByRoomMsg
            {
                Info = new RoomInviteInfo
                {
                    UserId = session.UserId,
                    NickName = _state.FindPlayer(session.UserId).NickName,
                    RoomId = room.Id,
                    MapName = room.MapName,
                    Union = req.Union,
                    Index = req.Index,
                },
            });
        }

        /// <summary>
        /// An empty file is the random board; any other must be in the range the owner has unlocked: the last range for a
        /// valid VIP, else the last whose Score his best score reaches (Config/LineGridRanges.json).
        /// </summary>
        private void HandleSelectLineGridFile(Session session, SelectRoomLineGridFileReqMsg req)
        {
            var room = _rooms.RoomOf(session.UserId);
            var code = OwnerCheck(room, session.UserId);
            var file = req.LineGridFile ?? string.Empty;
            if (code == 0 && file.Length > 0)
            {
                var player = _state.FindPlayer(session.UserId);
                var ranges = (Config.Get("LineGridRanges.json") as JArray ?? new JArray()).ToList();
                var range = player.IsValidVip ? ranges.LastOrDefault() : ranges.LastOrDefault(r => r.Value<int>("Score") <= player.MaxScore);
                if (range?["LineGridFiles"]?.Values<string>().Contains(file) != true)
                    code = RoomErrorCode.LineGridFileLocked;
            }
            session.Send(new SelectRoomLineGridFileRspMsg { ErrorCode = code });
            if (code != 0)
                return;
            room.LineGridFile = file;
            foreach (var userId in MembersOf(room))
                SendTo(userId, new NotifySelectRoomLineGridFileMsg { LineGridFile = file });
        }

        private Room NewRoom(long id, string schemeName, JObject scheme, string mapName, RoomOption option)
        {
            return new Room(scheme.Value<int>("TeamCount"), scheme.Value<int>("MemberCountPerTeam"))
            {
                Id = id,
                SchemeName = schemeName,
                MapName = mapName,
                Option = option ?? new RoomOption(),
                LineGridFile = string.Empty,
            };
        }

        /// <summary>
        /// The owner is ready from the start; the others choose.
        /// </summary>
        private void Seat(Room room, RoomMember seat, Player player, bool owner)
        {
            seat.UserId = player.UserId;
            seat.Info = PlayerInfoOf(player);
            seat.IsOwner = owner;
            seat.State = owner ? RoomMemberState.Ready : RoomMemberState.NotReady;
            _rooms.RoomOfUser[player.UserId] = room.Id;
        }

        private static List<int> MembersOf(Room room)
        {
            var members = new List<int>();
            room.Foreach(member =>
            {
                if (member.State != RoomMemberState.Empty)
                    members.Add(member.UserId);
                return true;
            });
            return members;
        }

        private int OwnerCheck(Room room, int userId)
        {
            return room == null ? RoomErrorCode.NotInRoom : room.GetMemberByUserId(userId).IsOwner ? 0 : RoomErrorCode.NotOwner;
        }

        /// <summary>
        /// Every member (the leaver too) is told before the seat empties; an owner who leaves hands the room to the first
        /// member left, who is ready from then on. The last one out removes the room; a matching group ends in a fail.
        /// </summary>
        private void Leave(Room room, int userId, bool kickedout)
        {
            EndMatch(userId, true);
            var member = room.GetMemberByUserId(userId);
            var next = member.IsOwner ? room.GetFirstJoinedMemberExcept(userId) : null;
            foreach (var id in MembersOf(room))
                SendTo(id, new NotifyLeaveRoomMsg { UserId = userId, OwnerUserId = next?.UserId ?? 0, Kickedout = kickedout });
            member.Clear();
            _rooms.RoomOfUser.Remove(userId);
            if (next != null)
            {
                next.IsOwner = true;
                next.State = RoomMemberState.Ready;
            }
            if (room.IsEmpty)
            {
                _rooms.Rooms.Remove(room.Id);
                foreach (var key in _rooms.Invites.Keys.Where(k => k.RoomId == room.Id).ToList())
                    _rooms.Invites.Remove(key);
            }
        }

        private int MakeReady(int userId, RoomMemberState state)
        {
            var room = _rooms.RoomOf(userId);
            if (room == null)
                return RoomErrorCode.NotInRoom;
            var member = room.GetMemberByUserId(userId);
            if (member.IsOwner || _rooms.Matching.ContainsKey(userId))
                return RoomErrorCode.SeatRefused;
            member.State = state;
            foreach (var id in MembersOf(room))
            {
                if (state == RoomMemberState.Ready)
                    SendTo(id, new NotifyMakeRoomMemberReadyMsg { UserId = userId });
                else
                    SendTo(id, new NotifyMakeRoomMemberNotReadyMsg { UserId = userId });
            }
            return 0;
        }

        /// <summary>
        /// A room scheme of Config/RoomSchemes.json, or null.
        /// </summary>
        private JObject SchemeOf(string name)
        {
            return name != null && Config.Get("RoomSchemes.json") is JObject schemes ? schemes[name] as JObject : null;
        }

        /// <summary>
        /// A map of Config/Maps.json with the fields of the map it extends, or null.
        /// </summary>
        private JObject MapOf(string name)
        {
            if (name == null || !(Config.Get("Maps.json") is JObject maps))
                return null;
            JObject map = null;
            for (var row = maps[name] as JObject; row != null; row = maps[row.Value<string>("Extend") ?? string.Empty] as JObject)
            {
                var copy = (JObject)row.DeepClone();
                if (map != null)
                    copy.Merge(map, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                map = copy;
            }
            return map;
        }
    }

    public partial class GameServerHost
    {
        /// <summary>
        /// Matching: a room's members (its owner asks, every member ready, a scheme that can match) or one player on a map
        /// (quick match) join the first round of that map with room for them; a round with its map's MaxPlayerCount
        /// players succeeds. Each group is a team of the round.
        /// </summary>
        private void RegisterMatchHandlers()
        {
            On<StartFightMatchReqMsg>((session, req) =>
            {
                var room = _rooms.RoomOf(session.UserId);
                var code = OwnerCheck(room, session.UserId);
                if (code == 0)
                    code = _rooms.Matching.ContainsKey(session.UserId) ? RoomErrorCode.AlreadyMatching
                        : SchemeOf(room.SchemeName)?.Value<bool>("CanMatch") != true ? RoomErrorCode.SchemeRefused
                        : !room.IsReady ? RoomErrorCode.NotReady : 0;
                var round = code == 0 ? EnterMatch(MembersOf(room), room.MapName, room.Id) : null;
                session.Send(new StartFightMatchRspMsg { ErrorCode = code, Round = round });
                if (round == null)
                    return;
                foreach (var userId in MembersOf(room).Where(id => id != session.UserId))
                    SendTo(userId, new NotifyStartFightMatchMsg());
                MatchChanged(round, session.UserId);
            });
            On<StartFightQuickMatchReqMsg>((session, req) =>
            {
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : _rooms.RoomOf(session.UserId) != null ? RoomErrorCode.AlreadyInRoom
                    : _rooms.Matching.ContainsKey(session.UserId) ? RoomErrorCode.AlreadyMatching
                    : MapOf(req.MapName) == null ? RoomErrorCode.NotFound : 0;
                var round = code == 0 ? EnterMatch(new List<int> { session.UserId }, req.MapName, 0) : null;
                session.Send(new StartFightQuickMatchRspMsg { ErrorCode = code, Round = round });
                if (round != null)
                    MatchChanged(round, session.UserId);
            });
            On<StopFightMatchReqMsg>((session, req) =>
            {
                var matching = _rooms.Matching.ContainsKey(session.UserId);
                session.Send(new StopFightMatchRspMsg { ErrorCode = matching ? 0 : RoomErrorCode.NotMatching });
                if (matching)
                    EndMatch(session.UserId, false);
            });
        }

        private FightMatchRound EnterMatch(List<int> userIds, string mapName, long roomId)
        {
            var map = MapOf(mapName);
            var scheme = SchemeOf(map.Value<string>("RoomScheme"));
            var max = map.Value<int?>("MaxPlayerCount") ?? 2;
            var round = _rooms.Rounds.FirstOrDefault(r => r.MapName == mapName && CountOf(r) + userIds.Count <= r.MaxTotalMemberCount);
            if (round == null)
            {
                round = new FightMatchRound
                {
                    Teams = new List<FightMatchTeam>(),
                    MapName = mapName,
                    TeamCount = scheme?.Value<int>("TeamCount") ?? max,
                    MemberCountPerTeam = scheme?.Value<int>("MemberCountPerTeam") ?? 1,
                    MaxTotalMemberCount = max,
                };
                _rooms.Rounds.Add(round);
            }
            var group = new FightMatchGroup
            {
                Members = userIds.Select(id => new FightMatchMember { UserId = id, Info = InfoOf(id), StartTime = DateTime.UtcNow }).ToList(),
            };
            round.Teams.Add(new FightMatchTeam { Groups = new List<FightMatchGroup> { group } });
            foreach (var id in userIds)
                _rooms.Matching[id] = new MatchEntry { Round = round, Group = group, RoomId = roomId };
            return round;
        }

        private static int CountOf(FightMatchRound round) => round.Teams.Sum(t => t.Groups.Sum(g => g.Members.Count));

        private static IEnumerable<int> MembersOf(FightMatchRound round) => round.Teams.SelectMany(t => t.Groups).SelectMany(g => g.Members).Select(m => m.UserId).ToList();

        /// <summary>
        /// Tells the round's players (but the one whose answer carried the round) that it changed, and ends it in a
        /// success once it is full: the fight handlers start its fight on its map, team after team.
        /// </summary>
        private void MatchChanged(FightMatchRound round, int answeredUserId)
        {
            foreach (var userId in MembersOf(round).Where(id => id != answeredUserId))
                SendTo(userId, new NotifyFightMatchRoundChangedMsg { Round = round });
            if (CountOf(round) < round.MaxTotalMemberCount)
                return;
            _rooms.Rounds.Remove(round);
            foreach (var userId in MembersOf(round))
            {
                _rooms.Matching.Remove(userId);
                SendTo(userId, new NotifyFightMatchSuccessMsg());
            }
            StartFight(round.MapName, MembersOf(round).ToList());
        }

        /// <summary>
        /// Takes the user's group out of its round: a stop tells the group it stopped, a member leaving its room tells
        /// the group the match failed; the players left in the round see it change.
        /// </summary>
        private void EndMatch(int userId, bool failed)
        {
            if (!_rooms.Matching.TryGetValue(userId, out var entry))
                return;
            entry.Round.Teams.RemoveAll(t => t.Groups.Contains(entry.Group));
            foreach (var member in entry.Group.Members)
            {
                _rooms.Matching.Remove(member.UserId);
                if (failed)
                    SendTo(member.UserId, new NotifyFightMatchFailMsg());
                else
                    SendTo(member.UserId, new NotifyStopFightMatchMsg());
            }
            if (entry.Round.Teams.Count == 0)
                _rooms.Rounds.Remove(entry.Round);
            else
                MatchChanged(entry.Round, 0);
        }
    }

    internal static class RoomExtensions
    {
        public static RoomMember GetFirstJoinedMemberExcept(this Room room, int userId)
        {
            RoomMember found = null;
            room.Foreach(member =>
            {
                if (member.State != RoomMemberState.Empty && member.UserId != userId)
                    found = member;
                return found == null;
            });
            return found;
        }
    }
}
