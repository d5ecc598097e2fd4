/*
 * Family operations are turned into request messages sent through NetClientServiceManager, and the
 * server's replies and pushed notices are turned back into callback invocations. Each public
 * request method returns at once with 0 when the message was handed to Send, a local rejection
 * code, or ErrorCode.NotConnected; the real outcome arrives later through a handler registered in
 * Start, which passes the server's error code to the matching On... callback. Some handlers first
 * update shared state: MyFamily, which keeps the current family registered with ClientSyncManager,
 * and the search-result list, which also supplies the paging cursor for SearchFamilies. Start must
 * run before any reply can be handled, and Stop clears the current family before unregistering
 * every handler.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System.Collections.Generic;
using System.Linq;
using AppCore.Utility;

namespace AppCore
{
    /// <summary>
    /// One shared instance holds the client's family state. Every callback is a single delegate
    /// property, so assigning with = replaces any earlier subscriber, while += chains another one.
    /// </summary>
    public class FamilyManager: Singleton<FamilyManager>
    {
        /// <summary>
        /// Written only through the MyFamily setter, so adding it to and removing it from
        /// ClientSyncManager stay paired with each change of value.
        /// </summary>
        Family _myFamily;

        public Family MyFamily
        {
            get => _myFamily;
            // Only this assembly can set it. Assigning a value that compares equal to the current
            // one does nothing and fires no callback. Otherwise the old family is removed from
            // sync before the field changes and the new one is added after it, so at most one
            // family is registered with ClientSyncManager through this property.
            internal set
            {
                if (_myFamily != value)
                {
                    // The old reference is kept because the field is overwritten below, and the
                    // change callback needs both values.
                    var oldOne = _myFamily;
                    if (_myFamily != null)
                    {
                        ClientSyncManager.Instance.RemoveSyncObject(_myFamily);
                    }

                    _myFamily = value;

                    if (_myFamily != null)
                    {
                        ClientSyncManager.Instance.AddSyncObject(_myFamily);
                    }
                    // Fires only after sync registration, so a listener that reads MyFamily sees
                    // the new value. For example, leaving a family passes (family, null).
                    this.OnMyFamilyChanged?.Invoke(this, oldOne, _myFamily);
                }
            }
        }
        /// <summary>
        /// Filled only by a successful search reply and replaced whole each time. Its last entry's
        /// FamilyId is the paging cursor for the next SearchFamilies call.
        /// </summary>
        readonly List<FamilySearchResult> _searchResults = new List<FamilySearchResult>();
        /// <summary>
        /// Exposes the list itself rather than a copy, so caller edits change both the next search
        /// cursor and what BatchJoinFamiliesBySearchResults sends.
        /// </summary>
        public IList<FamilySearchResult> SearchResults => _searchResults;
        /// <summary>
        /// Request-reply callbacks receive the server's error code from the reply; 0 is the success
        /// value the handlers test for.
        /// </summary>
        public System.Action<FamilyManager, int> OnCreateFamily { get; set; }
        public System.Action<FamilyManager, int> OnJoinFamily { get; set; }
        public System.Action<FamilyManager, int> OnBatchJoinFamilies { get; set; }
        public System.Action<FamilyManager, int> OnLeaveFamily { get; set; }
        /// <summary>
        /// The second int is the MemberId echoed back in the reply. The same holds for the reject,
        /// kickout and identity callbacks.
        /// </summary>
        public System.Action<FamilyManager, int, int> OnAcceptJoinRequest { get; set; }
        public System.Action<FamilyManager, int, int> OnRejectJoinRequest { get; set; }
        public System.Action<FamilyManager, int, int> OnKickout { get; set; }
        public System.Action<FamilyManager, int, int> OnModifyIdentity { get; set; }
        public System.Action<FamilyManager, int> OnSearchFamilies { get; set; }
        /// <summary>
        /// Push notices carry no error code; by the time these two fire, MyFamily has already been
        /// set or cleared.
        /// </summary>
        public System.Action<FamilyManager> OnNotifyJoinFamily { get; set; }
        public System.Action<FamilyManager> OnNotifyKickedoutFamily { get; set; }
        public System.Action<FamilyManager, int> OnModifyFamilyName { get; set; }
        public System.Action<FamilyManager, Family, Family> OnMyFamilyChanged { get; set; }
        public System.Action<FamilyManager, int> OnInviteJoinMyFamily { get; set; }
        public System.Action<FamilyManager, int> OnAcceptJoinInvite { get; set; }
        public System.Action<FamilyManager, int> OnRejectJoinInvite { get; set; }
        /// <summary>
        /// The system-message callbacks pass the member id and nickname from the notice; the
        /// identity one adds the old and new identity, and the VIP one adds Days.
        /// </summary>
        public System.Action<FamilyManager, int, string> OnSystemMessageJoinFamily{ get; set; }
        public System.Action<FamilyManager, int, string, FamilyIdentity, FamilyIdentity> OnSystemMessageModifyIdentity { get; set; }
        public System.Action<FamilyManager, int, string> OnSystemMessageLeaveFamily { get; set; }
        public System.Action<FamilyManager, int, string, int> OnSystemMessageOpenFamilyVip { get; set; }
        public System.Action<FamilyManager> OnSystemMessageFamilyVipExpired { get; set; }
        /// <summary>
        /// Registers one handler for each reply or notice type. Without this, requests still send,
        /// but no reply updates state or fires a callback.
        /// </summary>
        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<CreateFamilyRspMsg>(HandleCreateFamilyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<JoinFamilyRspMsg>(HandleJoinFamilyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<BatchJoinFamiliesRspMsg>(HandleBatchJoinFamiliesRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<LeaveFamilyRspMsg>(HandleLeaveFamilyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<AcceptJoinFamilyRequestRspMsg>(HandleAcceptJoinFamilyRequestRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RejectJoinFamilyRequestRspMsg>(HandleRejectJoinFamilyRequestRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<KickoutFamilyRspMsg>(HandleKickoutFamilyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyFamilyIdentityRspMsg>(HandleModifyFamilyIdentityRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<SearchFamiliesRspMsg>(HandleSearchFamiliesRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyJoinFamilyMsg>(HandleNotifyJoinFamilyMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyKickedoutFamilyMsg>(HandleNotifyKickedoutFamilyMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyFamilyNameRspMsg>(HandleModifyFamilyNameRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<InviteJoinMyFamilyRspMsg>(HandleInviteJoinMyFamilyRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<AcceptJoinFamilyInviteRspMsg>(HandleAcceptJoinFamilyInviteRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RejectJoinFamilyInviteRspMsg>(HandleRejectJoinFamilyInviteRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<SystemMessageJoinFamilyMsg>(HandleSystemMessageJoinFamilyMsg);
            NetClientServiceManager.Instance.RegisterHandler<SystemMessageModifyFamilyIdentityMsg>(HandleSystemMessageModifyFamilyIdentityMsg);
            NetClientServiceManager.Instance.RegisterHandler<SystemMessageLeaveFamilyMsg>(HandleSystemMessageLeaveFamilyMsg);
            NetClientServiceManager.Instance.RegisterHandler<SystemMessageOpenFamilyVipMsg>(HandleSystemMessageOpenFamilyVipMsg);
            NetClientServiceManager.Instance.RegisterHandler<SystemMessageFamilyVipExpiredMsg>(HandleSystemMessageFamilyVipExpiredMsg);
        }
        /// <summary>
        /// MyFamily is cleared before the handlers are removed, so the family leaves
        /// ClientSyncManager and OnMyFamilyChanged fires with (old, null). Search results are not
        /// cleared here.
        /// </summary>
        public void Stop()
        {
            this.MyFamily = null;

            NetClientServiceManager.Instance.UnregisterHandler<CreateFamilyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<JoinFamilyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<BatchJoinFamiliesRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<LeaveFamilyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AcceptJoinFamilyRequestRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RejectJoinFamilyRequestRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<KickoutFamilyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyFamilyIdentityRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SearchFamiliesRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyJoinFamilyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyKickedoutFamilyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyFamilyNameRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<InviteJoinMyFamilyRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<AcceptJoinFamilyInviteRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RejectJoinFamilyInviteRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SystemMessageJoinFamilyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SystemMessageModifyFamilyIdentityMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SystemMessageLeaveFamilyMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SystemMessageOpenFamilyVipMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<SystemMessageFamilyVipExpiredMsg>();
        }
        /// <summary>
        /// The illegal-word check runs only when the client config enables it. A matching name
        /// returns 18 and sends nothing. A return of 0 only means the request was sent; the result
        /// arrives through OnCreateFamily.
        /// </summary>
        public int CreateFamily(string name)
        {
            if (LiveController.Instance.ClientConfig.EnabledCheckingIllegalWord)
            {
                if (IllegalWordManager.Instance.Contains(name))
                {
                    return 18;
                }
            }
            var msg = new CreateFamilyReqMsg
            {
                Name = name
            };
            // Send takes the message by ref. A false result is reported as ErrorCode.NotConnected,
            // and no reply should be expected for that call. Every request method below follows
            // the same pattern.
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        /// <summary>
        /// Success of the join itself is reported through OnJoinFamily; this call does not touch
        /// MyFamily.
        /// </summary>
        public int JoinFamily(long familyId)
        {
            var msg = new JoinFamilyReqMsg
            {
                FamilyId = familyId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        /// <summary>
        /// The array is placed in the message as given, without checks for null, empty or duplicate
        /// ids.
        /// </summary>
        public int BatchJoinFamilies(long[] familyIds)
        {
            var msg = new BatchJoinFamiliesReqMsg
            {
                FamilyIds = familyIds
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        /// <summary>
        /// Returns 4 without sending when there are no stored search results. Otherwise it copies
        /// the ids in list order; for example, results with ids 7 and 12 send [7, 12] through
        /// BatchJoinFamilies, whose return value is passed back.
        /// </summary>
        public int BatchJoinFamiliesBySearchResults()
        {
            if(_searchResults.Count == 0)
            {
                return 4;
            }
            var familyIds = new long[_searchResults.Count];
            for(var i = 0; i < familyIds.Length; ++i)
            {
                familyIds[i] = _searchResults[i].FamilyId;
            }
            return this.BatchJoinFamilies(familyIds);
        }
        /// <summary>
        /// Sends a request that has no fields; MyFamily is cleared only when the reply reports
        /// success.
        /// </summary>
        public int LeaveFamily()
        {
            var msg = new LeaveFamilyReqMsg();
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        /// <summary>
        /// The same request-and-reply pattern is used for accept, reject, kickout and identity
        /// changes, each keyed by memberId, an int, while family ids are long.
        /// </summary>
        public int AcceptJoinRequest(int memberId)
        {
            var msg = new AcceptJoinFamilyRequestReqMsg
            {
                MemberId = memberId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        public int RejectJoinRequest(int memberId)
        {
            var msg = new RejectJoinFamilyRequestReqMsg
            {
                MemberId = memberId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        public int Kickout(int memberId)
        {
            var msg = new KickoutFamilyReqMsg
            {
                MemberId = memberId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        public int ModifyIdentity(int memberId, FamilyIdentity identity)
        {
            var msg = new ModifyFamilyIdentityReqMsg
            {
                MemberId = memberId,
                Identity = identity
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        /// <summary>
        /// Pages forward from the stored results. The condition is not compared with the previous
        /// search, so a new condition still uses the old cursor unless the list has been cleared.
        /// </summary>
        public int SearchFamilies(string condition)
        {
            // The cursor is the last stored result's FamilyId, or 0 when the list is empty. For
            // example, if the stored page ends with id 42, the request carries FamilyId 42.
            long lastFamilyId = _searchResults.Count > 0 ? _searchResults.Last().FamilyId : 0;
            var msg = new SearchFamiliesReqMsg
            {
                Condition = condition,
                FamilyId = lastFamilyId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return 0;
        }
        /// <summary>
        /// Unlike CreateFamily, no illegal-word check is applied to the new name before it is sent.
        /// </summary>
        public int ModifyFamilyName(string name)
        {
            var msg = new ModifyFamilyNameReqMsg
            {
                Name = name
            };

            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        public int InviteJoinMyFamily(int invitedUserId)
        {
            var msg = new InviteJoinMyFamilyReqMsg
            {
                InvitedUserId = invitedUserId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        public int AcceptJoinInvite(long familyId)
        {
            var msg = new AcceptJoinFamilyInviteReqMsg
            {
                FamilyId = familyId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        public int RejectJoinInvite(long familyId)
        {
            var msg = new RejectJoinFamilyInviteReqMsg
            {
                FamilyId = familyId
            };
            if(!NetClientServiceManager.Instance.Send(ref msg))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }
        void HandleCreateFamilyRspMsg(INetClientService service, NetPackage package)
        {
            // On success the returned family becomes MyFamily, so OnMyFamilyChanged fires before
            // OnCreateFamily. On failure only OnCreateFamily fires.
            var msg = package.GetMessage<CreateFamilyRspMsg>();
            if(msg.ErrorCode == 0)
            {
                this.MyFamily = msg.Family;
            }
            this.OnCreateFamily?.Invoke(this, msg.ErrorCode);
        }
        void HandleJoinFamilyRspMsg(INetClientService service, NetPackage package)
        {
            // MyFamily is left unchanged here. Among the handlers shown, only create,
            // accept-invite and the join notice set it.
            var msg = package.GetMessage<JoinFamilyRspMsg>();

            this.OnJoinFamily?.Invoke(this, msg.ErrorCode);
        }
        void HandleBatchJoinFamiliesRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<BatchJoinFamiliesRspMsg>();
            this.OnBatchJoinFamilies?.Invoke(this, msg.ErrorCode);
        }
        void HandleLeaveFamilyRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<LeaveFamilyRspMsg>();
            // A successful leave clears MyFamily, which removes it from sync, before OnLeaveFamily
            // fires. A failed leave keeps the current family.
            if(msg.ErrorCode == 0)
            {
                this.MyFamily = null;
            }
            this.OnLeaveFamily?.Invoke(this, msg.ErrorCode);
        }
        void HandleAcceptJoinFamilyRequestRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AcceptJoinFamilyRequestRspMsg>();
            this.OnAcceptJoinRequest?.Invoke(this, msg.ErrorCode, msg.MemberId);
        }
        void HandleRejectJoinFamilyRequestRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RejectJoinFamilyRequestRspMsg>();
            this.OnRejectJoinRequest?.Invoke(this, msg.ErrorCode, msg.MemberId);
        }
        void HandleKickoutFamilyRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<KickoutFamilyRspMsg>();
            this.OnKickout?.Invoke(this, msg.ErrorCode, msg.MemberId);
        }
        void HandleModifyFamilyIdentityRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifyFamilyIdentityRspMsg>();
            this.OnModifyIdentity?.Invoke(this, msg.ErrorCode, msg.MemberId);
        }
        void HandleSearchFamiliesRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SearchFamiliesRspMsg>();
            if(msg.ErrorCode == 0)
            {
                // The list is cleared and then refilled, so it holds just the latest page and the
                // next cursor comes from that page. On an error the previous results remain, and
                // the next search reuses the same cursor.
                _searchResults.Clear();
                _searchResults.AddRange(msg.SearchResults);
            }
            this.OnSearchFamilies?.Invoke(this, msg.ErrorCode);
        }
        void HandleNotifyJoinFamilyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyJoinFamilyMsg>();
            // The notice carries no error code, so the family in the message is applied with no
            // check before the callback fires.
            this.MyFamily = msg.Family;
            this.OnNotifyJoinFamily?.Invoke(this);
        }
        void HandleNotifyKickedoutFamilyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyKickedoutFamilyMsg>();
            // Being kicked out clears MyFamily with no check, which fires OnMyFamilyChanged with
            // the old family and null before OnNotifyKickedoutFamily.
            this.MyFamily = null;
            this.OnNotifyKickedoutFamily?.Invoke(this);
        }
        void HandleModifyFamilyNameRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ModifyFamilyNameRspMsg>();
            this.OnModifyFamilyName?.Invoke(this, msg.ErrorCode);
        }
        void HandleInviteJoinMyFamilyRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<InviteJoinMyFamilyRspMsg>();
            this.OnInviteJoinMyFamily?.Invoke(this, msg.ErrorCode);
        }
        void HandleAcceptJoinFamilyInviteRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AcceptJoinFamilyInviteRspMsg>();
            // Accepting an invite sets MyFamily from the reply only on success, which mirrors the
            // create handler.
            if(msg.ErrorCode == 0)
            {
                this.MyFamily = msg.Family;
            }
            this.OnAcceptJoinInvite?.Invoke(this, msg.ErrorCode);
        }
        void HandleRejectJoinFamilyInviteRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RejectJoinFamilyInviteRspMsg>();
            this.OnRejectJoinInvite?.Invoke(this, msg.ErrorCode);
        }
        void HandleSystemMessageJoinFamilyMsg(INetClientService service, NetPackage package)
        {
            // System messages only forward their fields to callbacks; none of them change MyFamily
            // or the search results.
            var msg = package.GetMessage<SystemMessageJoinFamilyMsg>();
            this.OnSystemMessageJoinFamily?.Invoke(this, msg.MemberId, msg.NickName);
        }
        void HandleSystemMessageModifyFamilyIdentityMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SystemMessageModifyFamilyIdentityMsg>();
            this.OnSystemMessageModifyIdentity?.Invoke(this, msg.MemberId, msg.NickName, msg.OldIdentity, msg.NewIdentity);
        }
        void HandleSystemMessageLeaveFamilyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SystemMessageLeaveFamilyMsg>();
            this.OnSystemMessageLeaveFamily?.Invoke(this, msg.MemberId, msg.NickName);
        }
        void HandleSystemMessageOpenFamilyVipMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SystemMessageOpenFamilyVipMsg>();
            this.OnSystemMessageOpenFamilyVip?.Invoke(this, msg.MemberId, msg.NickName, msg.Days);
        }
        /// <summary>
        /// The message body is not read; only its arrival matters, and the callback gets no
        /// arguments besides the manager.
        /// </summary>
        void HandleSystemMessageFamilyVipExpiredMsg(INetClientService service, NetPackage package)
        {
            this.OnSystemMessageFamilyVipExpired?.Invoke(this);
        }
    }
}
