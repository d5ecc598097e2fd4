// Stand-in for the game's servers: the player handlers of entering the game and taking the default role (enter, leave, create, nickname, sex, default role, guide, operation log).
using System;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;
using ToolGood.Words;

namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterPlayerHandlers()
        {
            On<EnterGameReqMsg>(HandleEnterGame);
            On<LeaveGameReqMsg>((session, req) => session.Send(new LeaveGameRspMsg
            {
                ErrorCode = _state.FindAccount(session.UserId) == null ? ServerErrorCode.NotLogin : 0,
            }));
            On<CreatePlayerReqMsg>(HandleCreatePlayer);
            On<ModifyNickNameReqMsg>(HandleModifyNickName);
            On<ModifySexReqMsg>(HandleModifySex);
            On<TakeDefaultRoleReqMsg>(HandleTakeDefaultRole);
            On<FinishGuideReqMsg>(HandleFinishGuide);
            On<ReportOperationMsg>((session, req) => _state.OperationReports.Add(new OperationReport
            {
                UserId = session.UserId,
                Reason = req.Reason,
                Remark = req.Remark,
            }));
        }

        /// <summary>
        /// The account's player, made on the first entry with no nickname and no role (Fashion empty), which is
        /// what sends a new player through the take-default-role view. With his family, if he has one.
        /// </summary>
        private void HandleEnterGame(Session session, EnterGameReqMsg req)
        {
            var account = _state.FindAccount(session.UserId);
            if (account == null)
            {
                session.Send(new EnterGameRspMsg { ErrorCode = ServerErrorCode.NotLogin });
                return;
            }
            var player = _state.FindPlayer(account.UserId) ?? NewPlayer(account);
            player.LoginTimestamp = UnixTimestamp.Now;
            session.Send(new EnterGameRspMsg { ErrorCode = 0, Player = player, Family = FamilyOf(player) });
            NotifyFamilyVipExpired(player);
            SendSocialLists(session);
        }

        private Player NewPlayer(Account account)
        {
            var now = UnixTimestamp.Now;
            var player = new Player
            {
                SyncId = _state.NewSyncId(),
                UserId = account.UserId,
                Type = PlayerType.Normal,
                NickName = string.Empty,
                HeadIcon = (Config.Get("HeadIconDefines.json") as JObject)?.Properties().FirstOrDefault()?.Name ?? string.Empty,
                HeadFrame = Config.MiscString("DefaultHeadFrame", string.Empty),
                LineCellFace = Config.MiscString("DefaultLineCellFace", string.Empty),
                Fashion = string.Empty,
                Settings = string.Empty,
                Signature = string.Empty,
                City = string.Empty,
                LastPVELevelName = FirstPveLevelName(),
                LastPassedPVELevelName = string.Empty,
                SubscriptedGoods = string.Empty,
                Coin = _settings.NewPlayerCoin,
                Diamond = _settings.NewPlayerDiamond,
                Power = Config.MiscInt("MaxRestorePower", 0),
                CreateTimestamp = now,
                LoginTimestamp = now,
            };
            if (!string.IsNullOrEmpty(player.HeadFrame))
            {
                player.HeadFrames.Add(player.HeadFrame, new HeadFrame
                {
                    SyncId = _state.NewSyncId(),
                    UserId = account.UserId,
                    DefineName = player.HeadFrame,
                });
            }
            if (!string.IsNullOrEmpty(player.LineCellFace))
                player.Disguises.Add(player.LineCellFace, NewDisguise(player, player.LineCellFace, DisguiseType.LineCellFace, string.Empty));
            AddStartingCards(player);
            AddStartingProgress(player);
            // The missions whose progress the client reports itself are watched from the start.
            foreach (var mission in ((JObject)Config.Get("MissionDefines.json")).Properties().Where(m => (string)m.Value["AddProgressType"] != nameof(AddProgressType.None)))
                player.MissionRecords.Add(mission.Name, new MissionRecord { SyncId = _state.NewSyncId(), UserId = account.UserId, DefineName = mission.Name, State = Enum.Parse<MissionState>((string)mission.Value["State"]) });
            _state.Players.Add(account.UserId, player);
            return player;
        }

        private Disguise NewDisguise(Player player, string defineName, DisguiseType type, string fashion) => new Disguise
        {
            SyncId = _state.NewSyncId(),
            UserId = player.UserId,
            DefineName = defineName,
            Type = type,
            Fashion = fashion ?? string.Empty,
        };

        private void HandleCreatePlayer(Session session, CreatePlayerReqMsg req)
        {
            var rsp = new CreatePlayerRspMsg();
            var account = _state.FindAccount(session.UserId);
            var player = account == null ? null : _state.FindPlayer(account.UserId);
            var nickName = (req.NickName ?? string.Empty).Trim();
            if (account == null)
                rsp.ErrorCode = ServerErrorCode.NotLogin;
            else if (player != null && !string.IsNullOrEmpty(player.NickName))
                rsp.ErrorCode = ServerErrorCode.PlayerExists;
            else if ((rsp.ErrorCode = CheckNickName(nickName, account.UserId)) == 0)
            {
                player = player ?? NewPlayer(account);
                player.NickName = nickName;
                rsp.Player = player;
            }
            session.Send(rsp);
        }

        /// <summary>
        /// Naming a player with no name is free; a rename takes a free rename, else Misc.DiamondOfModifyNickName diamonds.
        /// The changes reach the client as sync updates before the reply.
        /// </summary>
        private void HandleModifyNickName(Session session, ModifyNickNameReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var nickName = (req.NickName ?? string.Empty).Trim();
            int code;
            if (player == null)
                code = _state.FindAccount(session.UserId) == null ? ServerErrorCode.NotLogin : ServerErrorCode.NotInGame;
            else if (nickName == player.NickName)
                code = 0;
            else if ((code = CheckNickName(nickName, player.UserId)) == 0)
            {
                if (!string.IsNullOrEmpty(player.NickName))
                {
                    if (player.FreeModifyTimesOfNickName > 0)
                    {
                        player.FreeModifyTimesOfNickName--;
                        SyncUpdate(session, player, nameof(Player.FreeModifyTimesOfNickName), player.FreeModifyTimesOfNickName);
                    }
                    else
                    {
                        var cost = Config.MiscInt("DiamondOfModifyNickName", 0);
                        if (player.Diamond < cost)
                            code = ServerErrorCode.NotEnoughDiamond;
                        else if (cost > 0)
                        {
                            player.Diamond -= cost;
                            SyncUpdate(session, player, nameof(Player.Diamond), player.Diamond);
                        }
                    }
                }
                if (code == 0)
                {
                    player.NickName = nickName;
                    SyncUpdate(session, player, nameof(Player.NickName), nickName);
                }
            }
            session.Send(new ModifyNickNameRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Not empty, at most MaxNickNameLength characters, no illegal word (Config/IllegalKeywords.json, while
        /// EnabledCheckingIllegalWord is on) and no other player's name.
        /// </summary>
        private int CheckNickName(string nickName, int userId)
        {
            if (nickName.Length == 0 || nickName.Length > _settings.MaxNickNameLength)
                return ServerErrorCode.InvalidArgument;
            if (HasIllegalWord(nickName))
                return ServerErrorCode.NickNameRefused;
            if (_state.Players.Values.Any(p => p.UserId != userId && string.Equals(p.NickName, nickName, StringComparison.OrdinalIgnoreCase)))
                return ServerErrorCode.NickNameRefused;
            return 0;
        }

        /// <summary>
        /// The search over Config/IllegalKeywords.json while EnabledCheckingIllegalWord is on; null while it is off.
        /// </summary>
        private IllegalWordsSearch IllegalWords()
        {
            if (!_settings.ClientConfig.EnabledCheckingIllegalWord || !(Config.Get("IllegalKeywords.json") is JArray words))
                return null;
            var search = new IllegalWordsSearch();
            search.SetKeywords(words.Select(w => (string)w).ToList());
            return search;
        }

        private bool HasIllegalWord(string text) => IllegalWords()?.ContainsAny(text) == true;

        private string MaskIllegalWords(string text) => IllegalWords()?.Replace(text, '*') ?? text;

        private void HandleModifySex(Session session, ModifySexReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = player == null ? ServerErrorCode.NotInGame : !Enum.IsDefined(typeof(Sex), req.Sex) ? ServerErrorCode.InvalidArgument : 0;
            if (code == 0 && player.Sex != req.Sex)
            {
                player.Sex = req.Sex;
                SyncUpdate(session, player, nameof(Player.Sex), (int)req.Sex);
            }
            session.Send(new ModifySexRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Gives the role of Misc.DefaultRoles for the player's sex (e.g. "Female": "RoleGirl") with that role's
        /// DefaultFashion (DisguiseDefines), both as disguises, and wears the fashion (Player.Fashion). Needs the
        /// nickname, which the take-default-role view sets just before.
        /// </summary>
        private void HandleTakeDefaultRole(Session session, TakeDefaultRoleReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            int code;
            if (player == null)
                code = _state.FindAccount(session.UserId) == null ? ServerErrorCode.NotLogin : ServerErrorCode.NotInGame;
            else if (string.IsNullOrEmpty(player.NickName))
                code = ServerErrorCode.NickNameNotSet;
            else if (!string.IsNullOrEmpty(player.Fashion))
                code = ServerErrorCode.RoleAlreadyTaken;
            else
            {
                var role = (string)Config.Misc?["DefaultRoles"]?[player.Sex.ToString()];
                var fashion = role == null ? null : (string)Config.Get("DisguiseDefines.json")?[role]?["DefaultFashion"];
                if (string.IsNullOrEmpty(role) || string.IsNullOrEmpty(fashion))
                    code = ServerErrorCode.InvalidArgument;
                else
                {
                    code = 0;
                    AddDisguise(session, player, role, DisguiseType.Role, fashion);
                    AddDisguise(session, player, fashion, DisguiseType.Fashion, string.Empty);
                    player.Fashion = fashion;
                    SyncUpdate(session, player, nameof(Player.Fashion), fashion);
                }
            }
            session.Send(new TakeDefaultRoleRspMsg { ErrorCode = code });
        }

        private void AddDisguise(Session session, Player player, string defineName, DisguiseType type, string fashion)
        {
            if (player.Disguises.ContainsKey(defineName))
                return;
            var disguise = NewDisguise(player, defineName, type, fashion);
            player.Disguises.Add(defineName, disguise);
            session.Send(new ClientSyncStrKeyDictionaryAddMsg
            {
                SyncId = player.SyncId,
                PropertyName = nameof(Player.Disguises),
                Key = defineName,
                // What the client's ClientSyncObjectSerializer<Disguise> reads (its registry is process-wide, so not used here).
                ObjectBytes = MessagePackSerializer.Serialize(disguise),
            });
        }

        private void HandleFinishGuide(Session session, FinishGuideReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player != null && player.FinishGuideTimestamp == 0)
            {
                player.FinishGuideTimestamp = UnixTimestamp.Now;
                SyncUpdate(session, player, nameof(Player.FinishGuideTimestamp), player.FinishGuideTimestamp);
            }
            session.Send(new FinishGuideRspMsg { ErrorCode = player == null ? ServerErrorCode.NotInGame : 0 });
        }

        /// <summary>
        /// Tells the client one member of a synced object changed (an int, long, bool or string; enums as int).
        /// </summary>
        private static void SyncUpdate(Session session, IClientSyncObject target, string propertyName, object value)
        {
            session.Send(new ClientSyncUpdateMsg { SyncId = target.SyncId, PropertyName = propertyName, Value = value, Index = -1 });
        }
    }
}
