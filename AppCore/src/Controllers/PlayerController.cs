/*
 * Fronts the player account actions. Each public request method builds one request message, sends
 * it and returns only whether the send succeeded, as Success or NotConnected. The matching
 * response handler, registered in Start, raises the corresponding callback with the server's error
 * code. Some handlers update shared state first: a successful enter stores my player and family in
 * their managers and persists the server name, a created player is stored, a successful leave
 * clears the in-memory name, and recommended players replace a local list. GetPlayerInfo for my
 * own id answers locally without a request. Start must run before use, and Stop removes the
 * handlers.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using ErrorCodes = Models.ErrorCode;
using WorldNotificationType = Models.WorldNotificationType;

namespace AppCore.Controllers
{
    public class PlayerController : global::Common.Singleton<PlayerController>
    {
        #region Fields
        /// <summary>
        /// PlayerPrefs key under which the last successfully entered server name is persisted.
        /// </summary>
        private const string KeyServerName = "ServerName";

        #endregion
        #region Properties
        /// <summary>
        /// Loaded from PlayerPrefs in Start, set as soon as an EnterGame request is sent, and
        /// cleared on a successful leave; it is an empty string when nothing was saved.
        /// </summary>
        public string ServerName { get; private set; }
        /// <summary>
        /// Null until Start creates it; afterwards it is only ever replaced wholesale by a
        /// successful recommend response.
        /// </summary>
        public List<RecommendPlayerInfo> RecommendPlayerInfos { get; private set; }
        #endregion
        #region Events
        /// <summary>
        /// Callbacks are settable delegate properties rather than events, so assigning one replaces
        /// any handler already set; each receives this controller and the server error code.
        /// </summary>
        public Action<PlayerController, int> OnEnterGame
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnLeaveGame
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnCreatePlayer
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifyNickName
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifySex
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifyAge
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifySignature
        {
            get;
            set;
        }
        /// <summary>
        /// Receives the error code and the info; the same callback also serves the local answer for
        /// my own id.
        /// </summary>
        public Action<PlayerController, int, PlayerInfo> OnGetPlayerInfo
        {
            get;
            set;
        }
        /// <summary>
        /// Pushed by the server without a request; arguments are the notification type, its content
        /// and the time it was added.
        /// </summary>
        public Action<PlayerController, WorldNotificationType, string, DateTime> OnReceiveWorldNotification
        {
            get;
            set;
        }
        /// <summary>
        /// Arguments are the error code, the reason and the target id echoed back by the server.
        /// </summary>
        public Action<PlayerController, int, ComplainReason, int> OnComplain
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnGetRecommendPlayerInfos
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifySettings
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnModifyEnabledGeoLocation
        {
            get;
            set;
        }
        /// <summary>
        /// Arguments are the error code and the liked target id echoed back by the server.
        /// </summary>
        public Action<PlayerController, int, int> OnLike
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnFinishGuide
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnTakeDefaultRole
        {
            get;
            set;
        }
        public Action<PlayerController, int> OnRemoveHint
        {
            get;
            set;
        }
        #endregion

        #region System Functions
        /// <summary>
        /// The list is created and the saved name loaded before any handler is registered, because
        /// the recommend handler writes into the list.
        /// </summary>
        public void Start()
        {
            // Creates a fresh list, so calling Start again drops any earlier recommendations.
            RecommendPlayerInfos = new List<RecommendPlayerInfo>();

            LoadServerName();

            NetClientServiceManager.Instance.RegisterHandler<EnterGameRspMsg>(HandleEnterGameRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<LeaveGameRspMsg>(HandleLeaveGameRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<CreatePlayerRspMsg>(HandleCreatePlayerRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyNickNameRspMsg>(HandleModifyNickNameRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifySexRspMsg>(HandleModifySexRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyAgeRspMsg>(HandleModifyAgeRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifySignatureRspMsg>(HandleModifySignatureRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<GetPlayerInfoRspMsg>(HandleGetPlayerInfoRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ReceiveWorldNotificationMsg>(HandleReceiveWorldNotificationMsg);
            NetClientServiceManager.Instance.RegisterHandler<ComplainRspMsg>(HandleComplainRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<GetRecommendPlayerInfosRspMsg>(HandleGetRecommendPlayerInfosRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifySettingsRspMsg>(HandleModifySettingsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyEnabledGeoLocationRspMsg>(HandleModifyEnabledGeoLocationRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<LikeRspMsg>(HandleLikeRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<FinishGuideRspMsg>(HandleFinishGuideRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<TakeDefaultRoleRspMsg>(HandleTakeDefaultRoleRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RemoveHintRspMsg>(HandleRemoveHintRspMsg);
        }
        /// <summary>
        /// Unregisters the same seventeen message types that Start registers; the server name and
        /// recommended players are left as they are.
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<EnterGameRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LeaveGameRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<CreatePlayerRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyNickNameRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifySexRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyAgeRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifySignatureRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<GetPlayerInfoRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ReceiveWorldNotificationMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ComplainRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<GetRecommendPlayerInfosRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifySettingsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyEnabledGeoLocationRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LikeRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<FinishGuideRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<TakeDefaultRoleRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RemoveHintRspMsg>();
        }
        #endregion

        #region New Functions
        /// <summary>
        /// ServerName is updated as soon as the request is sent, before any reply arrives. It is
        /// written to PlayerPrefs only when a successful response comes back, so a rejected enter
        /// leaves the new name in memory but not saved.
        /// </summary>
        public int EnterGame(string serverName)
        {
            var request = new EnterGameReqMsg { ServerName = serverName };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                // On a failed send, ServerName keeps its previous value.
                return (int)ErrorCode.NotConnected;
            }

            ServerName = serverName;

            return (int)ErrorCode.Success;
        }
        public int LeaveGame()
        {
            var request = new LeaveGameReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }
        public int CreatePlayer(string nickName)
        {
            var request = new CreatePlayerReqMsg { NickName = nickName };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }
        /// <summary>
        /// When illegal-word checking is on in the client config and the name matches, the method
        /// returns NickNameExists without sending anything; otherwise it returns the send result.
        /// </summary>
        public int ModifyNickName(string nickName)
        {
            if (LiveController.Instance.ClientConfig.EnabledCheckingIllegalWord && IllegalWordManager.Instance.Contains(nickName))
            {
                return (int)ErrorCode.NickNameExists;
            }

            var request = new ModifyNickNameReqMsg { NickName = nickName };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }
        public int ModifySex(Sex sex)
        {
            var request = new ModifySexReqMsg { Sex = sex };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        public int ModifyAge(int age)
        {
            var request = new ModifyAgeReqMsg { Age = age };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        public int ModifySignature(string signature)
        {
            // Applies the same illegal-word check to the signature, returning the same
            // NickNameExists code without sending.
            if (LiveController.Instance.ClientConfig.EnabledCheckingIllegalWord && IllegalWordManager.Instance.Contains(signature))
            {
                return (int)ErrorCode.NickNameExists;
            }

            var request = new ModifySignatureReqMsg { Signature = signature };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        /// <summary>
        /// For my own positive user id, the answer is built locally and posted to the
        /// MessageLooper, so OnGetPlayerInfo fires after this method has returned Success, as it
        /// would for a server reply. An id of 0 or below never takes this path.
        /// </summary>
        public int GetPlayerInfo(int userId)
        {
            if (userId > 0 && userId == PlayerManager.MyUserId)
            {
                MessageLooper.Instance.Post(() =>
                {
                    var playerInfo = new PlayerInfo();
                    playerInfo.CopyFrom(PlayerManager.Instance.MyPlayer);
                    playerInfo.IsOnline = true;

                    if (FamilyManager.Instance.MyFamily != null)
                    {
                        playerInfo.CopyFrom(FamilyManager.Instance.MyFamily);
                    }

                    OnGetPlayerInfo?.Invoke(this, (int)ErrorCode.Success, playerInfo);
                });

                return (int)ErrorCode.Success;
            }

            // Any other id is sent to the server, and the answer arrives through
            // HandleGetPlayerInfoRspMsg.
            var request = new GetPlayerInfoReqMsg { UserId = userId };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        public int Complain(int targetId, ComplainReason reason, string remark)
        {
            var request = new ComplainReqMsg { TargetId = targetId, Reason = reason, Remark = remark };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }
        public int GetRecommendPlayers()
        {
            var request = new GetRecommendPlayerInfosReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        public int ModifySettings(string settings)
        {
            var request = new ModifySettingsReqMsg { Settings = settings };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }

        public int ModifyEnabledGeoLocation(bool enabledGeoLocation)
        {
            var request = new ModifyEnabledGeoLocationReqMsg
            {
                EnabledGeoLocation = enabledGeoLocation
            };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }

            return (int)ErrorCode.Success;
        }
        public int Like(int targetId)
        {
            var request = new LikeReqMsg { TargetId = targetId };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        public int FinishGuide()
        {
            var request = new FinishGuideReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        public int TakeDefaultRole()
        {
            var request = new TakeDefaultRoleReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        /// <summary>
        /// No response handler is registered for this message, so the caller learns only whether it
        /// was sent; the remark defaults to an empty string.
        /// </summary>
        public int ReportOperation(OperationLogReason reason, string remark = "")
        {
            var request = new ReportOperationMsg { Reason = reason, Remark = remark };
            if(!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        public int RemoveHint(HintType type)
        {
            var request = new RemoveHintReqMsg { Type = type };
            if (!NetClientServiceManager.Instance.Send(ref request))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Persists the current in-memory ServerName; it is called only after a successful enter
        /// response.
        /// </summary>
        private void SaveServerName()
        {
            PlayerPrefs.SetString(KeyServerName, ServerName);
        }
        /// <summary>
        /// A missing key yields an empty string rather than null.
        /// </summary>
        private void LoadServerName()
        {
            ServerName = PlayerPrefs.GetString(KeyServerName, string.Empty);
        }
        #endregion

        #region Event Handlers
        private void HandleEnterGameRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<EnterGameRspMsg>();
            // The managers and the saved name are updated only on success, while the callback
            // fires either way with the server's error code.
            if (msg.ErrorCode == (int)ErrorCode.Success)
            {
                PlayerManager.Instance.MyPlayer = msg.Player;
                FamilyManager.Instance.MyFamily = msg.Family;

                SaveServerName();
            }

            OnEnterGame?.Invoke(this, msg.ErrorCode);
        }
        private void HandleLeaveGameRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LeaveGameRspMsg>();
            if (msg.ErrorCode == (int)ErrorCode.Success)
            {
                // Only the in-memory name is cleared; the PlayerPrefs value is untouched, so the
                // next Start loads the last entered server again.
                ServerName = string.Empty;
            }

            OnLeaveGame?.Invoke(this, msg.ErrorCode);
        }
        private void HandleCreatePlayerRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<CreatePlayerRspMsg>();
            // Only a successful creation replaces MyPlayer; the callback fires either way.
            if (msg.ErrorCode == (int)ErrorCode.Success)
            {
                PlayerManager.Instance.MyPlayer = msg.Player;
            }

            OnCreatePlayer?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifyNickNameRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifyNickNameRspMsg>();

            OnModifyNickName?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifySexRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifySexRspMsg>();

            OnModifySex?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifyAgeRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifyAgeRspMsg>();

            OnModifyAge?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifySignatureRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifySignatureRspMsg>();

            OnModifySignature?.Invoke(this, msg.ErrorCode);
        }
        /// <summary>
        /// The server's PlayerInfo is passed straight to the callback without being cached here.
        /// </summary>
        private void HandleGetPlayerInfoRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetPlayerInfoRspMsg>();

            OnGetPlayerInfo?.Invoke(this, msg.ErrorCode, msg.PlayerInfo);
        }
        private void HandleReceiveWorldNotificationMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ReceiveWorldNotificationMsg>();

            OnReceiveWorldNotification?.Invoke(this, msg.Type, msg.Content, msg.AddTime);
        }
        private void HandleComplainRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ComplainRspMsg>();

            OnComplain?.Invoke(this, msg.ErrorCode, msg.Reason, msg.TargetId);
        }
        private void HandleGetRecommendPlayerInfosRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetRecommendPlayerInfosRspMsg>();
            // On failure the previous recommendations stay in the list.
            if (msg.ErrorCode == (int)ErrorCode.Success)
            {
                // Clear followed by AddRange replaces the contents rather than appending, and the
                // list object itself stays the same for anyone holding it.
                RecommendPlayerInfos.Clear();
                RecommendPlayerInfos.AddRange(msg.PlayerInfos);
            }

            OnGetRecommendPlayerInfos?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifySettingsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifySettingsRspMsg>();

            OnModifySettings?.Invoke(this, msg.ErrorCode);
        }
        private void HandleModifyEnabledGeoLocationRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifyEnabledGeoLocationRspMsg>();

            OnModifyEnabledGeoLocation?.Invoke(this, msg.ErrorCode);
        }

        private void HandleLikeRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LikeRspMsg>();

            OnLike?.Invoke(this, msg.ErrorCode, msg.TargetId);
        }
        private void HandleFinishGuideRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<FinishGuideRspMsg>();

            OnFinishGuide?.Invoke(this, msg.ErrorCode);
        }

        private void HandleTakeDefaultRoleRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<TakeDefaultRoleRspMsg>();
            OnTakeDefaultRole?.Invoke(this, msg.ErrorCode);
        }

        private void HandleRemoveHintRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RemoveHintRspMsg>();
            OnRemoveHint?.Invoke(this, msg.ErrorCode);
        }
        #endregion
    }
}
