// Stand-in for the game's servers: the family handlers (create, search, join, leave, requests, kick, identity, rename, invitations) with their sync changes, system messages and log.
using System;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>The create dialog's character limit.</summary>
        private const int MaxFamilyNameLength = 7;
        private const int FamilySearchPageSize = 10;

        private readonly FamilyState _families = new FamilyState();

        /// <summary>
        /// Reads the families under the handlers' lock.
        /// </summary>
        public T WithFamilies<T>(Func<FamilyState, T> read)
        {
            lock (_lock)
                return read(_families);
        }

        private void RegisterFamilyHandlers()
        {
            On<CreateFamilyReqMsg>(HandleCreateFamily);
            On<SearchFamiliesReqMsg>(HandleSearchFamilies);
            On<JoinFamilyReqMsg>((session, req) => session.Send(new JoinFamilyRspMsg { ErrorCode = RequestToJoin(session.UserId, req.FamilyId) }));
            On<BatchJoinFamiliesReqMsg>(HandleBatchJoinFamilies);
            On<LeaveFamilyReqMsg>(HandleLeaveFamily);
            On<AcceptJoinFamilyRequestReqMsg>(HandleAcceptJoinRequest);
            On<RejectJoinFamilyRequestReqMsg>(HandleRejectJoinRequest);
            On<KickoutFamilyReqMsg>(HandleKickout);
            On<ModifyFamilyIdentityReqMsg>(HandleModifyIdentity);
            On<ModifyFamilyNameReqMsg>(HandleModifyFamilyName);
            On<InviteJoinMyFamilyReqMsg>(HandleInviteJoinMyFamily);
            On<AcceptJoinFamilyInviteReqMsg>(HandleAcceptJoinInvite);
            On<RejectJoinFamilyInviteReqMsg>(HandleRejectJoinInvite);
        }

        private Family FamilyOf(Player player) => player == null ? null : _families.Find(player.FamilyId);

        /// <summary>
        /// The player, in a family (0) or not (the code to answer).
        /// </summary>
        private int FamilyCheck(Session session, out Player player, out Family family, bool mustOwn)
        {
            player = _state.FindPlayer(session.UserId);
            family = FamilyOf(player);
            if (player == null)
                return _state.FindAccount(session.UserId) == null ? ServerErrorCode.NotLogin : ServerErrorCode.NotInGame;
            if (family == null)
                return FamilyErrorCode.NotInFamily;
            return mustOwn && family.OwnerId != player.UserId ? FamilyErrorCode.NotFamilyOwner : 0;
        }

        /// <summary>
        /// Not empty, at most MaxFamilyNameLength characters, no illegal word (while EnabledCheckingIllegalWord is on)
        /// and no other family's name: else the client's NickNameExists (18).
        /// </summary>
        private int CheckFamilyName(string name, long familyId)
        {
            if (name.Length == 0 || name.Length > MaxFamilyNameLength)
                return ServerErrorCode.InvalidArgument;
            if (HasIllegalWord(name))
                return ServerErrorCode.NickNameRefused;
            if (_families.Families.Values.Any(f => f.FamilyId != familyId && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                return ServerErrorCode.NickNameRefused;
            return 0;
        }

        /// <summary>
        /// Costs Misc.CreateFamilyCost diamonds; the creator is the owner and first member.
        /// </summary>
        private void HandleCreateFamily(Session session, CreateFamilyReqMsg req)
        {
            var rsp = new CreateFamilyRspMsg();
            var name = (req.Name ?? string.Empty).Trim();
            var cost = Config.MiscInt("CreateFamilyCost", 0);
            rsp.ErrorCode = FamilyCheck(session, out var player, out _, false);
            if (rsp.ErrorCode == FamilyErrorCode.NotInFamily)
                rsp.ErrorCode = 0;
            else if (rsp.ErrorCode == 0)
                rsp.ErrorCode = FamilyErrorCode.AlreadyInFamily;
            if (rsp.ErrorCode == 0 && (rsp.ErrorCode = CheckFamilyName(name, 0)) == 0)
            {
                if (player.Diamond < cost)
                    rsp.ErrorCode = ServerErrorCode.NotEnoughDiamond;
                else
                {
                    player.Diamond -= cost;
                    SyncUpdate(session, player, nameof(Player.Diamond), player.Diamond);
                    var family = new Family
                    {
                        SyncId = _state.NewSyncId(),
                        FamilyId = _families.NewFamilyId(),
                        OwnerId = player.UserId,
                        Name = name,
                        CreateTimestamp = UnixTimestamp.Now,
                    };
                    _families.Families.Add(family.FamilyId, family);
                    AddFamilyLog(family, nameof(Models.Language.CreateFamilyLogContent), player.NickName, name);
                    AddMember(family, player);
                    rsp.Family = family;
                }
            }
            session.Send(rsp);
        }

        /// <summary>
        /// The families whose name holds the condition (all for an empty one), after the id the client already holds,
        /// one page at a time; past the last page, the first again.
        /// </summary>
        private void HandleSearchFamilies(Session session, SearchFamiliesReqMsg req)
        {
            var condition = (req.Condition ?? string.Empty).Trim();
            var found = _families.Families.Values.Where(f => f.Name.IndexOf(condition, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(f => f.FamilyId).ToList();
            var results = (found.Any(f => f.FamilyId > req.FamilyId) ? found.Where(f => f.FamilyId > req.FamilyId) : found)
                .Take(FamilySearchPageSize)
                .Select(f => new FamilySearchResult
                {
                    FamilyId = f.FamilyId,
                    Name = f.Name,
                    OwnerId = f.OwnerId,
                    OwnerNickName = f.FamilyMembers.TryGetValue(f.OwnerId, out var owner) ? owner.NickName : string.Empty,
                    Vitality = f.Vitality,
                    MemberCount = f.MemberCount,
                    VipExpiredTimestamp = f.VipExpiredTimestamp,
                }).ToList();
            session.Send(new SearchFamiliesRspMsg { ErrorCode = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : 0, SearchResults = results });
        }

        /// <summary>
        /// Adds the player's join request to the family (up to Misc.MaxFamilyJoinRequestCount); its owner accepts it.
        /// </summary>
        private int RequestToJoin(int userId, long familyId)
        {
            var player = _state.FindPlayer(userId);
            var family = _families.Find(familyId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (FamilyOf(player) != null)
                return FamilyErrorCode.AlreadyInFamily;
            if (family == null)
                return FamilyErrorCode.FamilyNotFound;
            if (family.MemberCount >= GameConsts.MaxFamilyMemberCount)
                return FamilyErrorCode.FamilyFull;
            if (family.FamilyJoinRequests.ContainsKey(userId))
                return 0;
            if (family.FamilyJoinRequests.Count >= Config.MiscInt("MaxFamilyJoinRequestCount", int.MaxValue))
                return FamilyErrorCode.TooManyWaiting;
            var request = new FamilyJoinRequest
            {
                SyncId = _state.NewSyncId(),
                FamilyId = familyId,
                UserId = userId,
                NickName = player.NickName,
                HeadIcon = player.HeadIcon,
                HeadFrame = player.HeadFrame,
                Sex = player.Sex,
                Timestamp = UnixTimestamp.Now,
            };
            family.FamilyJoinRequests.Add(userId, request);
            SendToFamily(family, new ClientSyncIntKeyDictionaryAddMsg
            {
                SyncId = family.SyncId,
                PropertyName = nameof(Family.FamilyJoinRequests),
                Key = userId,
                ObjectBytes = MessagePackSerializer.Serialize(request),
            });
            return 0;
        }

        /// <summary>
        /// Success when any family took the request; else the first family's code.
        /// </summary>
        private void HandleBatchJoinFamilies(Session session, BatchJoinFamiliesReqMsg req)
        {
            var codes = (req.FamilyIds ?? new long[0]).Select(id => RequestToJoin(session.UserId, id)).ToList();
            var code = codes.Count == 0 ? ServerErrorCode.InvalidArgument : codes.Contains(0) ? 0 : codes[0];
            session.Send(new BatchJoinFamiliesRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// A member leaves; the owner leaving dissolves the family (the others are kicked out).
        /// </summary>
        private void HandleLeaveFamily(Session session, LeaveFamilyReqMsg req)
        {
            var code = FamilyCheck(session, out var player, out var family, false);
            if (code == 0)
            {
                if (family.OwnerId == player.UserId)
                {
                    foreach (var memberId in family.FamilyMembers.Keys.Where(id => id != player.UserId).ToList())
                    {
                        LeaveMember(family, memberId);
                        SendTo(memberId, new NotifyKickedoutFamilyMsg());
                    }
                    LeaveMember(family, player.UserId);
                    _families.Families.Remove(family.FamilyId);
                }
                else
                {
                    LeaveMember(family, player.UserId);
                    SendToFamily(family, new SystemMessageLeaveFamilyMsg { MemberId = player.UserId, NickName = player.NickName });
                    AddFamilyLog(family, nameof(Models.Language.LeaveFamilyLogContent), player.NickName);
                }
            }
            session.Send(new LeaveFamilyRspMsg { ErrorCode = code });
        }

        private void HandleAcceptJoinRequest(Session session, AcceptJoinFamilyRequestReqMsg req)
        {
            var code = FamilyCheck(session, out _, out var family, true);
            if (code == 0)
            {
                if (!family.FamilyJoinRequests.ContainsKey(req.MemberId))
                    code = FamilyErrorCode.NoSuchEntry;
                else if (family.MemberCount >= GameConsts.MaxFamilyMemberCount)
                    code = FamilyErrorCode.FamilyFull;
                else
                {
                    var joiner = _state.FindPlayer(req.MemberId);
                    RemoveJoinRequest(family, req.MemberId);
                    if (joiner == null || FamilyOf(joiner) != null)
                        code = FamilyErrorCode.AlreadyInFamily;
                    else
                        JoinMember(family, joiner);
                }
            }
            session.Send(new AcceptJoinFamilyRequestRspMsg { ErrorCode = code, MemberId = req.MemberId });
        }

        private void HandleRejectJoinRequest(Session session, RejectJoinFamilyRequestReqMsg req)
        {
            var code = FamilyCheck(session, out _, out var family, true);
            if (code == 0 && !RemoveJoinRequest(family, req.MemberId))
                code = FamilyErrorCode.NoSuchEntry;
            session.Send(new RejectJoinFamilyRequestRspMsg { ErrorCode = code, MemberId = req.MemberId });
        }

        private void HandleKickout(Session session, KickoutFamilyReqMsg req)
        {
            var code = FamilyCheck(session, out var owner, out var family, true);
            if (code == 0)
            {
                if (req.MemberId == owner.UserId || !family.FamilyMembers.TryGetValue(req.MemberId, out var member))
                    code = FamilyErrorCode.NoSuchEntry;
                else
                {
                    LeaveMember(family, req.MemberId);
                    SendTo(req.MemberId, new NotifyKickedoutFamilyMsg());
                    AddFamilyLog(family, nameof(Models.Language.KickedoutFamilyLogContent), member.NickName);
                }
            }
            session.Send(new KickoutFamilyRspMsg { ErrorCode = code, MemberId = req.MemberId });
        }

        private void HandleModifyIdentity(Session session, ModifyFamilyIdentityReqMsg req)
        {
            var code = FamilyCheck(session, out _, out var family, true);
            if (code == 0)
            {
                if (!family.FamilyMembers.TryGetValue(req.MemberId, out var member))
                    code = FamilyErrorCode.NoSuchEntry;
                else if (!Enum.IsDefined(typeof(FamilyIdentity), req.Identity))
                    code = ServerErrorCode.InvalidArgument;
                else if (member.Identity != req.Identity)
                {
                    var old = member.Identity;
                    member.Identity = req.Identity;
                    SendToFamily(family, new ClientSyncUpdateMsg { SyncId = member.SyncId, PropertyName = nameof(FamilyMember.Identity), Value = (int)req.Identity, Index = -1 });
                    SendToFamily(family, new SystemMessageModifyFamilyIdentityMsg { MemberId = member.UserId, NickName = member.NickName, OldIdentity = old, NewIdentity = req.Identity });
                    AddFamilyLog(family, nameof(Models.Language.ModifyFamilyIdentityLogContent), member.NickName, IdentityName(req.Identity));
                }
            }
            session.Send(new ModifyFamilyIdentityRspMsg { ErrorCode = code, MemberId = req.MemberId });
        }

        /// <summary>
        /// The owner renames the family, under the rules of a new name.
        /// </summary>
        private void HandleModifyFamilyName(Session session, ModifyFamilyNameReqMsg req)
        {
            var name = (req.Name ?? string.Empty).Trim();
            var code = FamilyCheck(session, out _, out var family, true);
            if (code == 0 && (code = CheckFamilyName(name, family.FamilyId)) == 0 && name != family.Name)
            {
                family.Name = name;
                SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.Name), Value = name, Index = -1 });
            }
            session.Send(new ModifyFamilyNameRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Any member invites a player who has no family; the invitation waits in his FamilyJoinInvites (up to
        /// Misc.MaxFamilyJoinInviteCount), one per family.
        /// </summary>
        private void HandleInviteJoinMyFamily(Session session, InviteJoinMyFamilyReqMsg req)
        {
            var code = FamilyCheck(session, out _, out var family, false);
            var invited = _state.FindPlayer(req.InvitedUserId);
            if (code == 0)
            {
                if (invited == null)
                    code = ServerErrorCode.InvalidArgument;
                else if (FamilyOf(invited) != null)
                    code = FamilyErrorCode.AlreadyInFamily;
                else if (!invited.FamilyJoinInvites.ContainsKey(family.FamilyId))
                {
                    if (invited.FamilyJoinInvites.Count >= Config.MiscInt("MaxFamilyJoinInviteCount", int.MaxValue))
                        code = FamilyErrorCode.TooManyWaiting;
                    else
                    {
                        var invite = new FamilyJoinInvite
                        {
                            SyncId = _state.NewSyncId(),
                            UserId = invited.UserId,
                            FamilyId = family.FamilyId,
                            FamilyName = family.Name,
                            OwnerId = family.OwnerId,
                            OwnerNickName = family.FamilyMembers[family.OwnerId].NickName,
                            VipExpiredTimestamp = family.VipExpiredTimestamp,
                            Timestamp = UnixTimestamp.Now,
                        };
                        invited.FamilyJoinInvites.Add(family.FamilyId, invite);
                        SendTo(invited.UserId, new ClientSyncLongKeyDictionaryAddMsg
                        {
                            SyncId = invited.SyncId,
                            PropertyName = nameof(Player.FamilyJoinInvites),
                            Key = family.FamilyId,
                            ObjectBytes = MessagePackSerializer.Serialize(invite),
                        });
                    }
                }
            }
            session.Send(new InviteJoinMyFamilyRspMsg { ErrorCode = code });
        }

        private void HandleAcceptJoinInvite(Session session, AcceptJoinFamilyInviteReqMsg req)
        {
            var rsp = new AcceptJoinFamilyInviteRspMsg();
            var player = _state.FindPlayer(session.UserId);
            var family = _families.Find(req.FamilyId);
            if (player == null)
                rsp.ErrorCode = ServerErrorCode.NotInGame;
            else if (!RemoveInvite(player, req.FamilyId))
                rsp.ErrorCode = FamilyErrorCode.NoSuchEntry;
            else if (FamilyOf(player) != null)
                rsp.ErrorCode = FamilyErrorCode.AlreadyInFamily;
            else if (family == null)
                rsp.ErrorCode = FamilyErrorCode.FamilyNotFound;
            else if (family.MemberCount >= GameConsts.MaxFamilyMemberCount)
                rsp.ErrorCode = FamilyErrorCode.FamilyFull;
            else
            {
                JoinMember(family, player, false);
                rsp.Family = family;
            }
            session.Send(rsp);
        }

        private void HandleRejectJoinInvite(Session session, RejectJoinFamilyInviteReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = player == null ? ServerErrorCode.NotInGame : RemoveInvite(player, req.FamilyId) ? 0 : FamilyErrorCode.NoSuchEntry;
            session.Send(new RejectJoinFamilyInviteRspMsg { ErrorCode = code });
        }

        private bool RemoveInvite(Player player, long familyId)
        {
            if (!player.FamilyJoinInvites.TryGetValue(familyId, out var invite))
                return false;
            player.FamilyJoinInvites.Remove(familyId);
            SendTo(player.UserId, new ClientSyncLongKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.FamilyJoinInvites), Key = familyId, ItemSyncId = invite.SyncId });
            return true;
        }

        private bool RemoveJoinRequest(Family family, int userId)
        {
            if (!family.FamilyJoinRequests.TryGetValue(userId, out var request))
                return false;
            family.FamilyJoinRequests.Remove(userId);
            SendToFamily(family, new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = family.SyncId, PropertyName = nameof(Family.FamilyJoinRequests), Key = userId, ItemSyncId = request.SyncId });
            return true;
        }

        /// <summary>
        /// Puts the player in the family: the members get the log line and the new member, the player his family
        /// (through NotifyJoinFamilyMsg, unless the reply carries it), the others the system message. His requests
        /// to other families go.
        /// </summary>
        private void JoinMember(Family family, Player player, bool notify = true)
        {
            foreach (var other in _families.Families.Values.ToList())
                RemoveJoinRequest(other, player.UserId);
            AddFamilyLog(family, nameof(Models.Language.JoinFamilyLogContent), player.NickName);
            var member = AddMember(family, player);
            var change = new ClientSyncIntKeyDictionaryAddMsg
            {
                SyncId = family.SyncId,
                PropertyName = nameof(Family.FamilyMembers),
                Key = player.UserId,
                ObjectBytes = MessagePackSerializer.Serialize(member),
            };
            foreach (var memberId in family.FamilyMembers.Keys.Where(id => id != player.UserId))
            {
                SendTo(memberId, change);
                SendTo(memberId, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.MemberCount), Value = family.MemberCount, Index = -1 });
            }
            if (notify)
                SendTo(player.UserId, new NotifyJoinFamilyMsg { Family = family });
            SendToFamily(family, new SystemMessageJoinFamilyMsg { MemberId = player.UserId, NickName = player.NickName }, player.UserId);
        }

        private FamilyMember AddMember(Family family, Player player)
        {
            var member = new FamilyMember
            {
                SyncId = _state.NewSyncId(),
                FamilyId = family.FamilyId,
                UserId = player.UserId,
                Identity = FamilyIdentity.Member,
                NickName = player.NickName,
                HeadIcon = player.HeadIcon,
                HeadFrame = player.HeadFrame,
                Sex = player.Sex,
                Fashion = player.Fashion,
                IsOnline = true,
            };
            family.FamilyMembers.Add(player.UserId, member);
            family.MemberCount = family.FamilyMembers.Count;
            player.FamilyId = family.FamilyId;
            SendTo(player.UserId, new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.FamilyId), Value = family.FamilyId, Index = -1 });
            return member;
        }

        /// <summary>
        /// Takes the member out: the player's FamilyId is cleared and the remaining members told.
        /// </summary>
        private void LeaveMember(Family family, int userId)
        {
            var member = family.FamilyMembers[userId];
            family.FamilyMembers.Remove(userId);
            family.MemberCount = family.FamilyMembers.Count;
            SendToFamily(family, new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = family.SyncId, PropertyName = nameof(Family.FamilyMembers), Key = userId, ItemSyncId = member.SyncId });
            SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.MemberCount), Value = family.MemberCount, Index = -1 });
            var player = _state.FindPlayer(userId);
            if (player != null)
            {
                player.FamilyId = 0;
                SendTo(userId, new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.FamilyId), Value = 0L, Index = -1 });
            }
        }

        /// <summary>
        /// Family VIP for days more (the family VIP goods): the members get the change, the system message and the
        /// log line.
        /// </summary>
        private int OpenFamilyVip(Player buyer, int days)
        {
            var family = FamilyOf(buyer);
            if (family == null)
                return FamilyErrorCode.NotInFamily;
            family.VipExpiredTimestamp = Math.Max(UnixTimestamp.Now, family.VipExpiredTimestamp) + days * 86400L;
            family.VipExpiredNotified = false;
            SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.VipExpiredTimestamp), Value = family.VipExpiredTimestamp, Index = -1 });
            SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.VipExpiredNotified), Value = false, Index = -1 });
            SendToFamily(family, new SystemMessageOpenFamilyVipMsg { MemberId = buyer.UserId, NickName = buyer.NickName, Days = days });
            AddFamilyLog(family, nameof(Models.Language.OpenVipFamilyLogContent), buyer.NickName, days);
            return 0;
        }

        /// <summary>
        /// Test hook, as the server's clock would: the family's VIP runs out now, the members get the change and, as on
        /// entering the game, the expiry notice.
        /// </summary>
        public void ExpireFamilyVip(long familyId)
        {
            lock (_lock)
            {
                var family = _families.Find(familyId);
                family.VipExpiredTimestamp = UnixTimestamp.Now;
                SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.VipExpiredTimestamp), Value = family.VipExpiredTimestamp, Index = -1 });
                NotifyFamilyVipExpired(_state.FindPlayer(family.OwnerId));
            }
        }

        /// <summary>
        /// On entering the game: a family VIP that has run out is told to the members once.
        /// </summary>
        private void NotifyFamilyVipExpired(Player player)
        {
            var family = FamilyOf(player);
            if (family == null || family.VipExpiredTimestamp == 0 || family.VipExpiredTimestamp > UnixTimestamp.Now || family.VipExpiredNotified)
                return;
            family.VipExpiredNotified = true;
            SendToFamily(family, new ClientSyncUpdateMsg { SyncId = family.SyncId, PropertyName = nameof(Family.VipExpiredNotified), Value = true, Index = -1 });
            SendToFamily(family, new SystemMessageFamilyVipExpiredMsg());
            AddFamilyLog(family, nameof(Models.Language.VipFamilyExpiredLogContent));
        }

        private void SendToFamily<T>(Family family, T message, int exceptUserId = 0) where T : struct
        {
            foreach (var memberId in family.FamilyMembers.Keys.ToList())
            {
                if (memberId != exceptUserId)
                    SendTo(memberId, message);
            }
        }

        /// <summary>
        /// A log line from the Language.json template of that name ({0}, {1}: the arguments), synced to the members.
        /// </summary>
        private void AddFamilyLog(Family family, string templateName, params object[] args)
        {
            var template = (string)Config.Get("Language.json")?[templateName] ?? templateName;
            var log = new FamilyLog
            {
                SyncId = _state.NewSyncId(),
                FamilyId = family.FamilyId,
                LogId = _families.NewLogId(),
                Content = string.Format(template, args),
                Timestamp = UnixTimestamp.Now,
            };
            family.FamilyLogs.Add(log.LogId, log);
            SendToFamily(family, new ClientSyncLongKeyDictionaryAddMsg
            {
                SyncId = family.SyncId,
                PropertyName = nameof(Family.FamilyLogs),
                Key = log.LogId,
                ObjectBytes = MessagePackSerializer.Serialize(log),
            });
        }

        private string IdentityName(FamilyIdentity identity)
        {
            var names = Config.Get("FamilyIdentityDisplayName.json") as JArray;
            return names != null && (int)identity < names.Count ? (string)names[(int)identity] : identity.ToString();
        }
    }
}
