/*
 * Keeps the client's view of the room the local player is in and turns room actions into network
 * requests. Start registers one handler for each room response and notification message type with
 * NetClientServiceManager, and Stop removes the same set. Each request method builds a message and
 * sends it; the server's answer arrives later in the matching handler, which updates the shared
 * Room and UnlockedLineGridRange and then raises an On... callback. Handlers run only after Start
 * has registered them, so Start must come before any request whose answer matters.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Linq;

namespace AppCore
{
    /// <summary>
    /// One shared instance (through Singleton) holds the current room, so every subscriber reads
    /// the same Room and gets the same callbacks.
    /// </summary>
    public class RoomManager : Singleton<RoomManager>
    {
        /// <summary>
        /// Null until a successful add, join or restore response, or a rebuild notification, passes
        /// a room to InitRoom. It is set back to null when the room empties or the local player
        /// leaves it. Notification handlers edit this object in place instead of replacing it.
        /// </summary>
        public Room Room { get; private set; }
        /// <summary>
        /// Set by InitRoom only when the local player is the room's owner, and reset to null
        /// otherwise. It is recomputed when ownership passes to the local player after another
        /// member leaves, and cleared together with Room.
        /// </summary>
        public LineGridRange UnlockedLineGridRange { get; private set; }

        /// <summary>
        /// Callbacks taking an int get the server's error code from a response message, where 0
        /// means success. Notify callbacks fire after the cached room has been updated, except
        /// where their own comment says otherwise.
        /// </summary>
        public Action<RoomManager, int> OnAddRoom { get; set; }
        public Action<RoomManager, int> OnRebuildRoom { get; set; }
        public Action<RoomManager> OnNotifyRebuildRoom { get; set; }
        public Action<RoomManager, int> OnJoinRoom { get; set; }
        public Action<RoomManager, RoomMember> OnNotifyJoinRoom { get; set; }
        public Action<RoomManager, int> OnLeaveRoom { get; set; }
        /// <summary>
        /// Fires before the leaving member's slot is cleared, so subscribers can still read that
        /// member's data; the bool is the message's Kickedout flag.
        /// </summary>
        public Action<RoomManager, RoomMember, bool> OnNotifyBeforeLeaveRoom { get; set; }
        /// <summary>
        /// Gets the user id rather than the member because the slot has already been cleared when
        /// this fires.
        /// </summary>
        public Action<RoomManager, int, bool> OnNotifyAfterLeaveRoom { get; set; }
        /// <summary>
        /// Fires while Room still holds the removed room; OnNotifyAfterRemoveRoom fires once Room
        /// and the unlocked range are null.
        /// </summary>
        public Action<RoomManager> OnNotifyBeforeRemoveRoom { get; set; }
        public Action<RoomManager> OnNotifyAfterRemoveRoom { get; set; }
        public Action<RoomManager, int> OnKickout { get; set; }
        public Action<RoomManager, int> OnMakeReady { get; set; }
        public Action<RoomManager, RoomMember> OnNotifyMakeReady { get; set; }
        public Action<RoomManager, int> OnMakeNotReady { get; set; }
        public Action<RoomManager, RoomMember> OnNotifyMakeNotReady { get; set; }
        public Action<RoomManager, int> OnInvite { get; set; }
        public Action<RoomManager, RoomInviteInfo> OnNotifyInvitedBy { get; set; }
        public Action<RoomManager, int> OnMoveTo { get; set; }
        public Action<RoomManager, RoomMember, RoomMember> OnNotifyMoveTo { get; set; }
        public Action<RoomManager, RoomMember> OnNotifyMemberInfoChanged { get; set; }
        public Action<RoomManager, int> OnRestoreRoom { get; set; }
        public Action<RoomManager, int> OnStartFight { get; set; }
        public Action<RoomManager, int> OnRejectInvite { get; set; }
        public Action<RoomManager, RoomRejectInviteInfo> OnNotifyRejectedInviteBy { get; set; }
        public Action<RoomManager, int> OnSelectLineGridFile { get; set; }
        public Action<RoomManager> OnNotifySelectLineGridFile { get; set; }

        /// <summary>
        /// Each message type gets exactly one handler here, which is why Stop can unregister by
        /// type alone.
        /// </summary>
        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<AddRoomRspMsg>(HandleAddRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RebuildRoomRspMsg>(HandleRebuildRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyRebuildRoomMsg>(HandleNotifyRebuildRoomMsg);
            NetClientServiceManager.Instance.RegisterHandler<JoinRoomRspMsg>(HandleJoinRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyJoinRoomMsg>(HandleNotifyJoinRoomMsg);
            NetClientServiceManager.Instance.RegisterHandler<LeaveRoomRspMsg>(HandleLeaveRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyLeaveRoomMsg>(HandleNotifyLeaveRoomMsg);
            NetClientServiceManager.Instance.RegisterHandler<KickoutRoomMemberRspMsg>(HandleKickoutRoomMemberRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<MakeRoomMemberReadyRspMsg>(HandleMakeRoomMemberReadyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyMakeRoomMemberReadyMsg>(HandleNotifyMakeRoomMemberReadyMsg);
            NetClientServiceManager.Instance.RegisterHandler<MakeRoomMemberNotReadyRspMsg>(HandleMakeRoomMemberNotReadyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyMakeRoomMemberNotReadyMsg>(HandleNotifyMakeRoomMemberNotReadyMsg);
            NetClientServiceManager.Instance.RegisterHandler<InviteRoomRspMsg>(HandleInviteRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyInvitedByRoomMsg>(HandleNotifyInvitedByRoomMsg);
            NetClientServiceManager.Instance.RegisterHandler<MoveToRoomMemberRspMsg>(HandleMoveToRoomMemberRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyMoveToRoomMemberMsg>(HandleNotifyMoveToRoomMemberMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyRoomMemberInfoChangedMsg>(HandleNotifyRoomMemberInfoChangedMsg);
            NetClientServiceManager.Instance.RegisterHandler<RestoreRoomRspMsg>(HandleRestoreRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<StartRoomFightRspMsg>(HandleStartRoomFightRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RejectInviteRoomRspMsg>(HandleRejectInviteRoomRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyRejectedInviteByRoomMsg>(HandleNotifyRejectedInviteByRoomMsg);
            NetClientServiceManager.Instance.RegisterHandler<SelectRoomLineGridFileRspMsg>(HandleSelectRoomLineGridFileRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifySelectRoomLineGridFileMsg>(HandleNotifySelectRoomLineGridFileMsg);
        }

        /// <summary>
        /// Unregisters exactly the types Start registered. Room and UnlockedLineGridRange are left
        /// as they are.
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<AddRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RebuildRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRebuildRoomMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<JoinRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyJoinRoomMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LeaveRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyLeaveRoomMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<KickoutRoomMemberRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MakeRoomMemberReadyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyMakeRoomMemberReadyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MakeRoomMemberNotReadyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyMakeRoomMemberNotReadyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<InviteRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyInvitedByRoomMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<MoveToRoomMemberRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyMoveToRoomMemberMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRoomMemberInfoChangedMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RestoreRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<StartRoomFightRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RejectInviteRoomRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyRejectedInviteByRoomMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SelectRoomLineGridFileRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifySelectRoomLineGridFileMsg>();
        }

        /// <summary>
        /// A return of 0 means only that the request was handed to the network. Whether the room
        /// was created is reported later through OnAddRoom, and on success the room from the
        /// response is installed.
        /// </summary>
        public int AddRoom(string schemeName, string mapName, RoomOption option)
        {
            AddRoomReqMsg message = new AddRoomReqMsg()
            {
                SchemeName = schemeName,
                MapName = mapName,
                Option = option,
            };

            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// The response only reports an error code through OnRebuildRoom. The rebuilt room itself
        /// is installed when NotifyRebuildRoomMsg arrives.
        /// </summary>
        public int RebuildRoom(string schemeName, string mapName, RoomOption option)
        {
            RebuildRoomReqMsg message = new RebuildRoomReqMsg()
            {
                SchemeName = schemeName,
                MapName = mapName,
                Option = option,
            };

            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Union and index default to -1 and are sent unchanged; the response handler installs the
        /// returned room on success.
        /// </summary>
        public int JoinRoom(long roomId, int union = -1, int index = -1)
        {
            JoinRoomReqMsg message = new JoinRoomReqMsg()
            {
                RoomId = roomId,
                Union = union,
                Index = index,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Room is not cleared here or in the response handler. It is cleared when the leave
        /// notification for the local player arrives.
        /// </summary>
        public int LeaveRoom()
        {
            LeaveRoomReqMsg message = new LeaveRoomReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Sends the target's user id. The slot is cleared in HandleNotifyLeaveRoomMsg, where
        /// Kickedout is reported to subscribers.
        /// </summary>
        public int Kickout(int kickedoutUserId)
        {
            KickoutRoomMemberReqMsg message = new KickoutRoomMemberReqMsg()
            {
                KickedoutUserId = kickedoutUserId,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// The local member's state changes only when NotifyMakeRoomMemberReadyMsg comes back, not
        /// when this request is sent.
        /// </summary>
        public int MakeReady()
        {
            MakeRoomMemberReadyReqMsg message = new MakeRoomMemberReadyReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Like MakeReady, the state flips to NotReady only when the matching notification arrives.
        /// </summary>
        public int MakeNotReady()
        {
            MakeRoomMemberNotReadyReqMsg message = new MakeRoomMemberNotReadyReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Union and index default to -1 and are passed through as given, as in JoinRoom.
        /// </summary>
        public int Invite(int invitedUserId, int union = -1, int index = -1)
        {
            InviteRoomReqMsg message = new InviteRoomReqMsg()
            {
                InvitedUserId = invitedUserId,
                Union = union,
                Index = index,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// The slot change is applied when NotifyMoveToRoomMemberMsg arrives, by copying the member
        /// into the target slot.
        /// </summary>
        public int MoveTo(int union, int index)
        {
            MoveToRoomMemberReqMsg message = new MoveToRoomMemberReqMsg()
            {
                Union = union,
                Index = index,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// On a successful response the returned room replaces the cached one through InitRoom.
        /// </summary>
        public int RestoreRoom()
        {
            RestoreRoomReqMsg message = new RestoreRoomReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Only the error code comes back, through OnStartFight; this class keeps no room state for
        /// the fight.
        /// </summary>
        public int StartFight()
        {
            StartRoomFightReqMsg message = new StartRoomFightReqMsg();
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Sends both the inviter's user id and the room id, so the server can tell which
        /// invitation is being turned down.
        /// </summary>
        public int RejectInvite(int rejectedUserId, long roomId)
        {
            RejectInviteRoomReqMsg message = new RejectInviteRoomReqMsg()
            {
                RejectedUserId = rejectedUserId,
                RoomId = roomId,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// Room.LineGridFile changes only when the select notification arrives, not from the
        /// response.
        /// </summary>
        public int SelectLineGridFile(string lineGridFile)
        {
            SelectRoomLineGridFileReqMsg message = new SelectRoomLineGridFileReqMsg()
            {
                LineGridFile = lineGridFile,
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// A null room is ignored, which leaves any previously cached Room and range untouched.
        /// Room.Init runs before the member lookup so the lookup sees an initialized room. The
        /// range is reset first and then set only for an owner, so a non-owner never keeps a range
        /// left over from an earlier room.
        /// </summary>
        void InitRoom(Room room)
        {
            if (room != null)
            {
                Room = room;
                Room.Init();
                UnlockedLineGridRange = null;
                var player = PlayerManager.Instance.MyPlayer;
                if (player != null)
                {
                    var myMember = Room.GetMemberByUserId(player.UserId);
                    if (myMember != null && myMember.IsOwner)
                    {
                        UnlockedLineGridRange = UnlockedRangeOf(player);
                    }
                }
            }
        }

        /// <summary>
        /// The range an owner may pick boards from: a valid VIP gets the last range in the list, or
        /// null when the list is empty. Other players get the range their best score unlocks.
        /// </summary>
        static LineGridRange UnlockedRangeOf(Player player)
        {
            // A VIP gets the last entry of Ranges regardless of score. For example, with three
            // ranges the third is returned, and with none the result is null.
            if (player.IsValidVip)
            {
                return LineGridRangeManager.Instance.Ranges.LastOrDefault();
            }
            else
            {
                // The unlocked range is chosen from the player's MaxScore by the range manager.
                return LineGridRangeManager.Instance.GetUnlockedRange(player.MaxScore);
            }
        }

        /// <summary>
        /// The room is installed only when ErrorCode is 0. The callback fires in both cases, after
        /// the room is installed, so a success callback can already read Room.
        /// </summary>
        void HandleAddRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<AddRoomRspMsg>();
            if (message.ErrorCode == 0)
            {
                InitRoom(message.Room);
            }
            OnAddRoom?.Invoke(this, message.ErrorCode);
        }

        void HandleRebuildRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<RebuildRoomRspMsg>();
            OnRebuildRoom?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// There is no error code on this message. InitRoom runs unconditionally and ignores a null
        /// room, then the callback fires either way.
        /// </summary>
        void HandleNotifyRebuildRoomMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyRebuildRoomMsg>();
            InitRoom(message.Room);
            OnNotifyRebuildRoom?.Invoke(this);
        }

        /// <summary>
        /// Same pattern as the add response: install the room on success, then report the code.
        /// </summary>
        void HandleJoinRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<JoinRoomRspMsg>();
            if (message.ErrorCode == 0)
            {
                InitRoom(message.Room);
            }
            OnJoinRoom?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// The slot is addressed directly by team and member index from the message, and is
        /// overwritten field by field. Nothing happens while no room is cached.
        /// </summary>
        void HandleNotifyJoinRoomMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyJoinRoomMsg>();
            if (Room != null)
            {
                var member = Room.Teams[message.TeamIndex].Members[message.MemberIndex];
                member.UserId = message.UserId;
                member.Info = message.Info;
                member.IsOwner = message.IsOwner;
                member.State = message.State;
                OnNotifyJoinRoom?.Invoke(this, member);
            }
        }

        void HandleLeaveRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<LeaveRoomRspMsg>();
            OnLeaveRoom?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Does nothing if no room is cached or the user is not found in it. Otherwise the
        /// callbacks run in this order: before-leave, slot cleared, owner promoted, after-leave,
        /// then possibly the room removal pair. For example, if owner 7 leaves and OwnerUserId is
        /// 9, slot 7 is cleared, member 9 becomes owner and Ready, and the range is recomputed if 9
        /// is the local player.
        /// </summary>
        void HandleNotifyLeaveRoomMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyLeaveRoomMsg>();
            if (Room != null)
            {
                var member = Room.GetMemberByUserId(message.UserId);
                if (member != null)
                {
                    OnNotifyBeforeLeaveRoom?.Invoke(this, member, message.Kickedout);
                    member.Clear();
                    // An OwnerUserId of 0 or less means ownership did not move.
                    if (message.OwnerUserId > 0)
                    {
                        var owner = Room.GetMemberByUserId(message.OwnerUserId);
                        if (owner != null)
                        {
                            owner.IsOwner = true;
                            // The new owner is forced to Ready.
                            owner.State = RoomMemberState.Ready;
                            var myPlayer = PlayerManager.Instance.MyPlayer;
                            if (myPlayer != null && message.OwnerUserId == myPlayer.UserId)
                            {
                                // The range is recomputed only when the local player becomes
                                // owner. A previous owner's range is not recalculated here.
                                UnlockedLineGridRange = UnlockedRangeOf(myPlayer);
                            }
                        }
                    }
                    OnNotifyAfterLeaveRoom?.Invoke(this, message.UserId, message.Kickedout);
                    // The cached room is dropped when the last member left or when the leaving
                    // user is the local player. In the kickout case the local player is the one
                    // who left, so the room is dropped as well.
                    if (Room.IsEmpty || message.UserId == PlayerManager.Instance.MyPlayer.UserId)
                    {
                        OnNotifyBeforeRemoveRoom?.Invoke(this);
                        Room = null;
                        UnlockedLineGridRange = null;
                        OnNotifyAfterRemoveRoom?.Invoke(this);
                    }
                }
            }
        }

        void HandleKickoutRoomMemberRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<KickoutRoomMemberRspMsg>();
            OnKickout?.Invoke(this, message.ErrorCode);
        }

        void HandleMakeRoomMemberReadyRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<MakeRoomMemberReadyRspMsg>();
            OnMakeReady?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Marks the member Ready only if they are found in the cached room; unknown users are
        /// ignored and no callback fires.
        /// </summary>
        void HandleNotifyMakeRoomMemberReadyMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyMakeRoomMemberReadyMsg>();
            if (Room != null)
            {
                var member = Room.GetMemberByUserId(message.UserId);
                if (member != null)
                {
                    member.State = RoomMemberState.Ready;
                    OnNotifyMakeReady?.Invoke(this, member);
                }
            }
        }

        void HandleMakeRoomMemberNotReadyRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<MakeRoomMemberNotReadyRspMsg>();
            OnMakeNotReady?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Mirrors the ready notification, setting NotReady, and ignores users not found in the
        /// cached room.
        /// </summary>
        void HandleNotifyMakeRoomMemberNotReadyMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyMakeRoomMemberNotReadyMsg>();
            if (Room != null)
            {
                var member = Room.GetMemberByUserId(message.UserId);
                if (member != null)
                {
                    member.State = RoomMemberState.NotReady;
                    OnNotifyMakeNotReady?.Invoke(this, member);
                }
            }
        }

        void HandleInviteRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<InviteRoomRspMsg>();
            OnInvite?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Invitations from users in the block list are dropped silently, with no callback.
        /// </summary>
        void HandleNotifyInvitedByRoomMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyInvitedByRoomMsg>();
            if (BlockManager.Instance.Blocks.ContainsKey(message.Info.UserId))
                return;
            OnNotifyInvitedBy?.Invoke(this, message.Info);
        }

        void HandleMoveToRoomMemberRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<MoveToRoomMemberRspMsg>();
            OnMoveTo?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// The source must be copied before it is cleared, or the target would receive an empty
        /// member. Both slots are passed to the callback, with the source already cleared.
        /// </summary>
        void HandleNotifyMoveToRoomMemberMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyMoveToRoomMemberMsg>();
            if (Room != null)
            {
                var fromMember = Room.Teams[message.FromTeamIndex].Members[message.FromMemberIndex];
                var toMember = Room.Teams[message.ToTeamIndex].Members[message.ToMemberIndex];
                toMember.CopyFrom(fromMember);
                fromMember.Clear();
                OnNotifyMoveTo?.Invoke(this, fromMember, toMember);
            }
        }

        /// <summary>
        /// Only Info is replaced. State, ownership and slot position stay as they were.
        /// </summary>
        void HandleNotifyRoomMemberInfoChangedMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyRoomMemberInfoChangedMsg>();
            if (Room != null)
            {
                var member = Room.GetMemberByUserId(message.UserId);
                if (member != null)
                {
                    member.Info = message.Info;
                    OnNotifyMemberInfoChanged?.Invoke(this, member);
                }
            }
        }

        /// <summary>
        /// On success the restored room goes through InitRoom, which also recomputes the owner's
        /// range, before OnRestoreRoom fires.
        /// </summary>
        void HandleRestoreRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<RestoreRoomRspMsg>();
            if (message.ErrorCode == 0)
            {
                InitRoom(message.Room);
            }
            OnRestoreRoom?.Invoke(this, message.ErrorCode);
        }

        void HandleStartRoomFightRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<StartRoomFightRspMsg>();
            OnStartFight?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Reports only the error code of the reject request.
        /// </summary>
        void HandleRejectInviteRoomRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<RejectInviteRoomRspMsg>();
            OnRejectInvite?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Unlike invitations, rejections are not filtered against the block list.
        /// </summary>
        void HandleNotifyRejectedInviteByRoomMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifyRejectedInviteByRoomMsg>();
            OnNotifyRejectedInviteBy?.Invoke(this, message.Info);
        }

        /// <summary>
        /// Reports only the error code; the file is applied by the notification handler.
        /// </summary>
        void HandleSelectRoomLineGridFileRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<SelectRoomLineGridFileRspMsg>();
            OnSelectLineGridFile?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// The file name is stored only while a room is cached, but the callback fires even when
        /// there is no room.
        /// </summary>
        void HandleNotifySelectRoomLineGridFileMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<NotifySelectRoomLineGridFileMsg>();
            if (Room != null)
            {
                Room.LineGridFile = message.LineGridFile;
            }
            OnNotifySelectLineGridFile?.Invoke(this);
        }
    }
}
