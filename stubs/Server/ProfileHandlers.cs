// Stand-in for the game's servers: the player profile handlers (info, age, signature, settings, hints, likes, complaints, recommended players, head icon and frame, disguises, photos) and the image upload and download endpoints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// Error codes of the profile handlers (7xx).
    /// </summary>
    public static class ProfileErrorCode
    {
        /// <summary>No such player, define or photo.</summary>
        public const int NotFound = 701;
        /// <summary>The head frame, disguise or photo is not the player's (or the photo is not reviewed).</summary>
        public const int NotOwned = 702;
        /// <summary>The player was liked already, or the player liked himself.</summary>
        public const int AlreadyLiked = 703;
    }

    public class Complaint
    {
        public int UserId { get; set; }
        public int TargetId { get; set; }
        public ComplainReason Reason { get; set; }
        public string Remark { get; set; }
    }

    public partial class GameServerHost
    {
        private const int MaxSignatureLength = 30;
        private const int MaxRecommendPlayers = 10;
        private long _nextPhotoId = 1;

        /// <summary>
        /// The complaints received (for tests and tools).
        /// </summary>
        public List<Complaint> Complaints { get; } = new List<Complaint>();

        /// <summary>
        /// Makes an account with its named player (for tests and tools); its user id.
        /// </summary>
        public int AddPlayer(string nickName)
        {
            lock (_lock)
            {
                var account = _state.AddAccount("player-" + Guid.NewGuid().ToString("N"), string.Empty);
                var player = NewPlayer(account);
                player.NickName = nickName;
                return account.UserId;
            }
        }

        /// <summary>
        /// Adds diamonds to a player, synced to its sessions (for tests and tools).
        /// </summary>
        public void GiveDiamonds(int userId, int diamonds)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                player.Diamond += diamonds;
                SendTo(userId, new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Diamond), Value = player.Diamond, Index = -1 });
            }
        }

        /// <summary>
        /// Sets a player's best score, synced to its sessions (for tests and tools).
        /// </summary>
        public void SetMaxScore(int userId, int maxScore)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                player.MaxScore = maxScore;
                SyncPlayer(player, nameof(Player.MaxScore), maxScore);
            }
        }

        /// <summary>
        /// Gives a player a disguise he lacks (a role in its default fashion), synced to his sessions (for tests and tools).
        /// </summary>
        public void GiveDisguise(int userId, string defineName)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                if (player.Disguises.ContainsKey(defineName))
                    return;
                var define = Config.Get("DisguiseDefines.json")[defineName];
                var disguise = NewDisguise(player, defineName, Enum.Parse<DisguiseType>((string)define["Type"]), (string)define["DefaultFashion"]);
                player.Disguises.Add(defineName, disguise);
                SendTo(userId, new ClientSyncStrKeyDictionaryAddMsg
                {
                    SyncId = player.SyncId, PropertyName = nameof(Player.Disguises), Key = defineName, ObjectBytes = MessagePackSerializer.Serialize(disguise),
                });
            }
        }

        /// <summary>
        /// The uploaded images by name (a small image under its name with "-small").
        /// </summary>
        private readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();

        /// <summary>
        /// The image endpoints of ImageController: POST /upload {Name, Image, SmallImage, NeedReview} (base64) with a
        /// logged-in account's Token header keeps the images and answers {ErrorCode, State}, the state Unreview when a
        /// review is asked; GET /images/{name} gives an image back. Null for no such image or path.
        /// </summary>
        private byte[] ServeImage(HttpListenerContext context, string path)
        {
            if (path == "/upload" && context.Request.HttpMethod == "POST")
            {
                var request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                var name = (string)request["Name"];
                var state = (bool?)request["NeedReview"] == true ? ImageState.Unreview : ImageState.Reviewed;
                int code;
                lock (_lock)
                {
                    var token = context.Request.Headers["Token"];
                    code = string.IsNullOrEmpty(token) || !_state.AccountsById.Values.Any(a => a.Token == token) ? ServerErrorCode.NotLogin
                        : string.IsNullOrEmpty(name) || string.IsNullOrEmpty((string)request["Image"]) ? ServerErrorCode.InvalidArgument : 0;
                    if (code == 0)
                    {
                        _images[name] = Convert.FromBase64String((string)request["Image"]);
                        if (!string.IsNullOrEmpty((string)request["SmallImage"]))
                            _images[name + "-small"] = Convert.FromBase64String((string)request["SmallImage"]);
                    }
                }
                return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { ErrorCode = code, State = state }));
            }
            if (path.StartsWith("/images/", StringComparison.Ordinal))
            {
                lock (_lock)
                    return _images.TryGetValue(Uri.UnescapeDataString(path.Substring("/images/".Length).Trim('/')), out var image) ? image : null;
            }
            return null;
        }

        /// <summary>
        /// Reviews an uploaded image: the photos showing it become Reviewed or ReviewFail, synced to their owners (for tests and tools).
        /// </summary>
        public void ReviewImage(string imageName, bool passed)
        {
            lock (_lock)
            {
                foreach (var player in _state.Players.Values)
                {
                    foreach (var photo in player.Photos.Values.Where(p => p.ImageName == imageName))
                    {
                        photo.ImageState = passed ? ImageState.Reviewed : ImageState.ReviewFail;
                        SendTo(player.UserId, new ClientSyncUpdateMsg { SyncId = photo.SyncId, PropertyName = nameof(Photo.ImageState), Value = (int)photo.ImageState, Index = -1 });
                    }
                }
            }
        }

        /// <summary>
        /// Gives a player a hint of that type (keyed by the type), synced to his sessions (for tests and tools).
        /// </summary>
        public void GiveHint(int userId, HintType type)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                var hint = new Hint { SyncId = _state.NewSyncId(), UserId = userId, Type = type };
                player.Hints[(int)type] = hint;
                SendTo(userId, new ClientSyncIntKeyDictionaryAddMsg
                {
                    SyncId = player.SyncId, PropertyName = nameof(Player.Hints), Key = (int)type, ObjectBytes = MessagePackSerializer.Serialize(hint),
                });
            }
        }

        private void RegisterProfileHandlers()
        {
            On<GetPlayerInfoReqMsg>(HandleGetPlayerInfo);
            On<ModifyAgeReqMsg>((session, req) => session.Send(new ModifyAgeRspMsg
            {
                ErrorCode = ModifyPlayer(session, req.Age >= 1 && req.Age <= 100, p => p.Age == req.Age ? null : (object)(p.Age = req.Age), nameof(Player.Age)),
            }));
            On<ModifySignatureReqMsg>((session, req) => session.Send(new ModifySignatureRspMsg
            {
                ErrorCode = ModifyPlayer(session, (req.Signature ?? string.Empty).Length <= MaxSignatureLength,
                    p => p.Signature = req.Signature ?? string.Empty, nameof(Player.Signature)),
            }));
            On<ModifySettingsReqMsg>((session, req) => session.Send(new ModifySettingsRspMsg
            {
                ErrorCode = ModifyPlayer(session, true, p => p.Settings = req.Settings ?? string.Empty, nameof(Player.Settings)),
            }));
            On<ModifyEnabledGeoLocationReqMsg>((session, req) => session.Send(new ModifyEnabledGeoLocationRspMsg
            {
                ErrorCode = ModifyPlayer(session, true, p => p.EnabledGeoLocation = req.EnabledGeoLocation, nameof(Player.EnabledGeoLocation)),
            }));
            On<UseBuiltinHeadIconReqMsg>((session, req) => session.Send(new UseBuiltinHeadIconRspMsg
            {
                ErrorCode = ModifyPlayer(session, Config.Get("HeadIconDefines.json")?[req.DefineName ?? string.Empty] != null,
                    p => p.HeadIcon = req.DefineName, nameof(Player.HeadIcon)),
            }));
            On<UsePhotoHeadIconReqMsg>(HandleUsePhotoHeadIcon);
            On<UseHeadFrameReqMsg>(HandleUseHeadFrame);
            On<UseDisguiseReqMsg>(HandleUseDisguise);
            On<ModifyRoleFashionReqMsg>(HandleModifyRoleFashion);
            On<RemoveHintReqMsg>(HandleRemoveHint);
            On<LikeReqMsg>(HandleLike);
            On<ComplainReqMsg>((session, req) =>
            {
                var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                    : req.TargetId != 0 && _state.FindPlayer(req.TargetId) == null ? ProfileErrorCode.NotFound : 0;
                if (code == 0)
                    Complaints.Add(new Complaint { UserId = session.UserId, TargetId = req.TargetId, Reason = req.Reason, Remark = req.Remark });
                session.Send(new ComplainRspMsg { ErrorCode = code, TargetId = req.TargetId, Reason = req.Reason });
            });
            On<GetRecommendPlayerInfosReqMsg>((session, req) => session.Send(new GetRecommendPlayerInfosRspMsg
            {
                ErrorCode = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame : 0,
                PlayerInfos = _state.Players.Values
                    .Where(p => p.UserId != session.UserId && !string.IsNullOrEmpty(p.NickName))
                    .OrderByDescending(p => IsOnline(p.UserId)).Take(MaxRecommendPlayers)
                    .Select(p => new RecommendPlayerInfo { UserId = p.UserId, Tag = RecommendPlayerTag.Other, PlayerInfo = PlayerInfoOf(p) })
                    .ToList(),
            }));
            On<GetPhotosReqMsg>((session, req) =>
            {
                var target = _state.FindPlayer(req.UserId);
                session.Send(new GetPhotosRspMsg
                {
                    ErrorCode = target == null ? ProfileErrorCode.NotFound : 0,
                    Photos = target?.Photos.Values.ToDictionary(p => p.Id),
                });
            });
            On<AddPhotoReqMsg>(HandleAddPhoto);
            On<RemovePhotoReqMsg>(HandleRemovePhoto);
            On<LikePhotoReqMsg>(HandleLikePhoto);
        }

        private bool IsOnline(int userId) => _sessions.Any(s => s.UserId == userId);

        private PlayerInfo PlayerInfoOf(Player player)
        {
            var info = new PlayerInfo();
            info.CopyFrom(player);
            info.IsOnline = IsOnline(player.UserId);
            return info;
        }

        private void HandleGetPlayerInfo(Session session, GetPlayerInfoReqMsg req)
        {
            var target = _state.FindPlayer(req.UserId);
            session.Send(new GetPlayerInfoRspMsg
            {
                ErrorCode = target == null ? ProfileErrorCode.NotFound : 0,
                PlayerInfo = target == null ? null : PlayerInfoOf(target),
            });
        }

        /// <summary>
        /// Changes the session's player when valid (change gives the new value, or null for no change) and
        /// syncs that member; the reply's error code.
        /// </summary>
        private int ModifyPlayer(Session session, bool valid, Func<Player, object> change, string propertyName)
        {
            var player = _state.FindPlayer(session.UserId);
            if (player == null)
                return ServerErrorCode.NotInGame;
            if (!valid)
                return ServerErrorCode.InvalidArgument;
            var value = change(player);
            if (value != null)
                SyncUpdate(session, player, propertyName, value);
            return 0;
        }

        private void HandleUsePhotoHeadIcon(Session session, UsePhotoHeadIconReqMsg req)
        {
            Photo photo = null;
            var valid = _state.FindPlayer(session.UserId)?.Photos.TryGetValue(req.PhotoId, out photo) == true;
            var code = valid && photo.ImageState != ImageState.Reviewed ? ProfileErrorCode.NotOwned
                : ModifyPlayer(session, valid, p => p.HeadIcon = HeadIconHelper.MakePhotoHeadIcon(photo.ImageName), nameof(Player.HeadIcon));
            session.Send(new UsePhotoHeadIconRspMsg { ErrorCode = code == ServerErrorCode.InvalidArgument ? ProfileErrorCode.NotFound : code });
        }

        private void HandleUseHeadFrame(Session session, UseHeadFrameReqMsg req)
        {
            var owned = _state.FindPlayer(session.UserId)?.HeadFrames.ContainsKey(req.DefineName ?? string.Empty) == true;
            var code = ModifyPlayer(session, owned, p => p.HeadFrame = req.DefineName, nameof(Player.HeadFrame));
            session.Send(new UseHeadFrameRspMsg { ErrorCode = code == ServerErrorCode.InvalidArgument ? ProfileErrorCode.NotOwned : code, DefineName = req.DefineName });
        }

        /// <summary>
        /// An owned cell face becomes Player.LineCellFace; an owned role is worn in its fashion, an owned
        /// fashion on its role (which must be owned too).
        /// </summary>
        private void HandleUseDisguise(Session session, UseDisguiseReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            Disguise disguise = null;
            int code = player == null ? ServerErrorCode.NotInGame
                : !player.Disguises.TryGetValue(req.DefineName ?? string.Empty, out disguise) ? ProfileErrorCode.NotOwned : 0;
            if (code == 0 && disguise.Type == DisguiseType.LineCellFace)
                code = ModifyPlayer(session, true, p => p.LineCellFace = disguise.DefineName, nameof(Player.LineCellFace));
            else if (code == 0 && disguise.Type == DisguiseType.Role)
                code = ModifyPlayer(session, !string.IsNullOrEmpty(disguise.Fashion), p => p.Fashion = disguise.Fashion, nameof(Player.Fashion));
            else if (code == 0)
                code = WearFashion(session, player, RoleOf(disguise.DefineName), disguise.DefineName);
            session.Send(new UseDisguiseRspMsg { ErrorCode = code, DefineName = req.DefineName });
        }

        private void HandleModifyRoleFashion(Session session, ModifyRoleFashionReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = player == null ? ServerErrorCode.NotInGame
                : RoleOf(req.FashionDefineName) != req.RoleDefineName ? ServerErrorCode.InvalidArgument
                : WearFashion(session, player, req.RoleDefineName, req.FashionDefineName);
            session.Send(new ModifyRoleFashionRspMsg { ErrorCode = code, RoleDefineName = req.RoleDefineName, FashionDefineName = req.FashionDefineName });
        }

        private string RoleOf(string fashion) => (string)Config.Get("DisguiseDefines.json")?[fashion ?? string.Empty]?["Role"] ?? string.Empty;

        /// <summary>
        /// Puts an owned fashion on its owned role; the player wears it when the role is the one worn.
        /// </summary>
        private int WearFashion(Session session, Player player, string role, string fashion)
        {
            if (!player.Disguises.TryGetValue(role ?? string.Empty, out var roleDisguise) || !player.Disguises.ContainsKey(fashion ?? string.Empty))
                return ProfileErrorCode.NotOwned;
            var worn = RoleOf(player.Fashion) == role;
            roleDisguise.Fashion = fashion;
            SyncUpdate(session, roleDisguise, nameof(Disguise.Fashion), fashion);
            if (worn)
                ModifyPlayer(session, true, p => p.Fashion = fashion, nameof(Player.Fashion));
            return 0;
        }

        private void HandleRemoveHint(Session session, RemoveHintReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var key = player?.Hints.FirstOrDefault(h => h.Value.Type == req.Type).Key ?? 0;
            if (player != null && player.Hints.TryGetValue(key, out var hint) && hint.Type == req.Type)
            {
                player.Hints.Remove(key);
                session.Send(new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Hints), Key = key, ItemSyncId = hint.SyncId });
            }
            session.Send(new RemoveHintRspMsg { ErrorCode = player == null ? ServerErrorCode.NotInGame : 0 });
        }

        /// <summary>
        /// One like a target: the liker keeps a LikeLimit for it, the target's LikeCount goes up.
        /// </summary>
        private void HandleLike(Session session, LikeReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var target = _state.FindPlayer(req.TargetId);
            var code = player == null ? ServerErrorCode.NotInGame : target == null ? ProfileErrorCode.NotFound
                : target == player || player.HasLiked(target.UserId) ? ProfileErrorCode.AlreadyLiked : 0;
            if (code == 0)
            {
                var limit = new LikeLimit { SyncId = _state.NewSyncId(), UserId = player.UserId, TargetId = target.UserId };
                player.LikeLimits.Add(target.UserId, limit);
                session.Send(new ClientSyncIntKeyDictionaryAddMsg
                {
                    SyncId = player.SyncId, PropertyName = nameof(Player.LikeLimits), Key = target.UserId, ObjectBytes = MessagePackSerializer.Serialize(limit),
                });
                target.LikeCount++;
                SendTo(target.UserId, new ClientSyncUpdateMsg { SyncId = target.SyncId, PropertyName = nameof(Player.LikeCount), Value = target.LikeCount, Index = -1 });
            }
            session.Send(new LikeRspMsg { ErrorCode = code, TargetId = req.TargetId });
        }

        /// <summary>
        /// The uploaded image's name and review state, as the image endpoint answered them.
        /// </summary>
        private void HandleAddPhoto(Session session, AddPhotoReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var code = player == null ? ServerErrorCode.NotInGame : string.IsNullOrEmpty(req.ImageName) ? ServerErrorCode.InvalidArgument : 0;
            Photo photo = null;
            if (code == 0)
            {
                photo = new Photo { SyncId = _state.NewSyncId(), UserId = player.UserId, Id = _nextPhotoId++, ImageName = req.ImageName, ImageState = req.ImageState, Timestamp = UnixTimestamp.Now };
                player.Photos.Add(photo.Id, photo);
                session.Send(new ClientSyncLongKeyDictionaryAddMsg
                {
                    SyncId = player.SyncId, PropertyName = nameof(Player.Photos), Key = photo.Id, ObjectBytes = MessagePackSerializer.Serialize(photo),
                });
            }
            session.Send(new AddPhotoRspMsg { ErrorCode = code, PhotoId = photo?.Id ?? 0 });
        }

        private void HandleRemovePhoto(Session session, RemovePhotoReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            Photo photo = null;
            var code = player == null ? ServerErrorCode.NotInGame : !player.Photos.TryGetValue(req.PhotoId, out photo) ? ProfileErrorCode.NotFound : 0;
            if (code == 0)
            {
                player.Photos.Remove(req.PhotoId);
                session.Send(new ClientSyncLongKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Photos), Key = req.PhotoId, ItemSyncId = photo.SyncId });
            }
            session.Send(new RemovePhotoRspMsg { ErrorCode = code, PhotoId = req.PhotoId });
        }

        private void HandleLikePhoto(Session session, LikePhotoReqMsg req)
        {
            Photo photo = null;
            var code = _state.FindPlayer(session.UserId) == null ? ServerErrorCode.NotInGame
                : _state.FindPlayer(req.TargetId)?.Photos.TryGetValue(req.PhotoId, out photo) != true ? ProfileErrorCode.NotFound : 0;
            if (code == 0)
            {
                photo.LikeCount++;
                // The liker's own album counts the like itself (PhotoManager).
                if (req.TargetId != session.UserId)
                    SendTo(req.TargetId, new ClientSyncUpdateMsg { SyncId = photo.SyncId, PropertyName = nameof(Photo.LikeCount), Value = photo.LikeCount, Index = -1 });
            }
            session.Send(new LikePhotoRspMsg { ErrorCode = code, TargetId = req.TargetId, PhotoId = req.PhotoId });
        }
    }
}
