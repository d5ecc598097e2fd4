/*
 * Keeps the client's view of contests and raises a callback after each server reply or
 * notification. Request methods only send a message and return 0 or ErrorCode.NotConnected; the
 * matching handler, registered in Start, later updates state and then invokes the callback, so
 * listeners read values that are already current. Shared state is the registered contest, the list
 * of open contests, ranks, round number, obsolete score, flags and the ready countdown. Start must
 * be called before Stop, because Stop uses the countdown that Start creates. The RegisteredContest
 * setter ties the current contest to property-change forwarding and to ClientSyncManager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    /// <summary>
    /// 负责请求竞赛信息的管理类。所有非static属性、方法都应该是与界面无关的。
    /// </summary>
    public class ContestManager : Singleton<ContestManager>
    {
        /// <summary>
        /// ContestManager, ErrorCode
        /// </summary>
        public System.Action<ContestManager, int> OnResotreContest { get; set; }

        /// <summary>
        /// ContestManager, ErrorCode
        /// </summary>
        public System.Action<ContestManager, int> OnGetRegisteringContests { get; set; }

        /// <summary>
        /// ContestManager, ErrorCode
        /// </summary>
        public System.Action<ContestManager, int> OnRegisterContest { get; set; }

        /// <summary>
        /// ContestManager, ErrorCode
        /// </summary>
        public System.Action<ContestManager, int> OnUnregisterContest { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyContestReady { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyContestStarted { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnRegisteredContestChanged { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyRoundStarted { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyRoundFinished { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifySettlement { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyPassiveWarning { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyAbnormalWarning { get; set; }

        /// <summary>
        /// ContestManager, ErrorCode, amount
        /// </summary>
        public System.Action<ContestManager, int, int> OnGetContestPresent { get; set; }

        /// <summary>
        /// ContestManager
        /// </summary>
        public System.Action<ContestManager> OnNotifyObsolete { get; set; }

        /// <summary>
        /// Every assignment goes through the private setter, so subscription and sync registration
        /// follow whichever contest is current.
        /// </summary>
        public Contest RegisteredContest
        {
            get
            {
                return _registeredContest;
            }
            private set
            {
                // Assigning the same instance again does nothing, which keeps the handler from
                // being subscribed twice. A different instance, even with the same DefineName,
                // replaces the old one. Setting null only detaches.
                if (!ReferenceEquals(_registeredContest, value))
                {
                    // The old contest is detached before the new one is attached, so only one
                    // contest is subscribed and synced at a time.
                    if (_registeredContest != null)
                    {
                        _registeredContest.PropertyChanged -= RegisteredContestPropertyChanged;
                        Singleton<AppCore.Utility.ClientSyncManager>.Instance.RemoveSyncObject(_registeredContest);
                    }
                    _registeredContest = value;
                    if (_registeredContest != null)
                    {
                        Singleton<AppCore.Utility.ClientSyncManager>.Instance.AddSyncObject(_registeredContest);
                        _registeredContest.PropertyChanged += RegisteredContestPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// This holds the name the client last asked to register, set as soon as the request is
        /// sent and before the server answers. It is overwritten by a successful restore and is
        /// left as it is on unregister.
        /// </summary>
        public string LastRegisteredContestDefineName { get; private set; }

        /// <summary>
        /// The backing list is cleared and refilled in place, so a reference taken from here stays
        /// valid and shows later updates.
        /// </summary>
        public IList<Contest> RegisteringContests
        {
            get
            {
                return _registeringContests;
            }
        }

        /// <summary>
        /// This stays null until Start runs.
        /// </summary>
        public CountDown ReadyCountDown { get; private set; }

        public int RoundNumber { get; private set; }

        public IList<ContestRank> Ranks
        {
            get
            {
                return _ranks;
            }
        }

        public ContestRank MyRank { get; private set; }

        public int ObsoleteScore { get; private set; }

        public bool IsObsoleted { get; private set; }

        /// <summary>
        /// This is set from settlement notifications and reset to 0 when a round finishes.
        /// </summary>
        public int PendingFightCount { get; private set; }

        public bool IsOver { get; private set; }

        public bool IsBeforeOver { get; private set; }

        public void Start()
        {
            // Start creates a new countdown each time it is called, replacing any earlier one.
            ReadyCountDown = new CountDown();

            Singleton<NetClientServiceManager>.Instance.RegisterHandler<ResotreContestRspMsg>(HandleResotreContestRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetRegisteringContestsRspMsg>(HandleGetRegisteringContestsRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RegisterContestRspMsg>(HandleRegisterContestRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UnregisterContestRspMsg>(HandleUnregisterContestRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestReadyMsg>(HandleNotifyContestReadyMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestStartedMsg>(HandleNotifyContestStartedMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestRoundStartedMsg>(HandleNotifyContestRoundStartedMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestRoundFinishedMsg>(HandleNotifyContestRoundFinishedMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestSettlementMsg>(HandleNotifyContestSettlementMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestPassiveWarningMsg>(HandleNotifyContestPassiveWarningMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyContestAbnormalWarningMsg>(HandleNotifyContestAbnormalWarningMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetContestPresentRspMsg>(HandleGetContestPresentRspMsg);
        }

        public void Stop()
        {
            // This throws if Start was never called, because ReadyCountDown is still null.
            ReadyCountDown.Stop();

            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<ResotreContestRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetRegisteringContestsRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RegisterContestRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UnregisterContestRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestReadyMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestStartedMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestRoundStartedMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestRoundFinishedMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestSettlementMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestPassiveWarningMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyContestAbnormalWarningMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetContestPresentRspMsg>();
        }

        /// <summary>
        /// The reply is handled by HandleResotreContestRspMsg, which rebuilds all contest state on
        /// success.
        /// </summary>
        public int ResotreRegisteredContest()
        {
            var message = new ResotreContestReqMsg();
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 请求开放的竞赛
        /// </summary>
        public int GetRegisteringContests(ContestType type)
        {
            var message = new GetRegisteringContestsReqMsg
            {
                Type = type,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 表明打算要报名的竞赛项目，服务器不一定会同意
        /// </summary>
        public int RegisterContest(string defineName)
        {
            var message = new RegisterContestReqMsg
            {
                DefineName = defineName,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            // The name is stored only after the send succeeds, so a NotConnected result leaves the
            // earlier name in place.
            LastRegisteredContestDefineName = defineName;
            return 0;
        }

        public int UnregisterContest()
        {
            var message = new UnregisterContestReqMsg();
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// 获取报名的竞赛或开放的竞赛
        /// </summary>
        public Contest GetCurrentContest(string defineName)
        {
            // The registered contest is checked first, so it wins over an open contest with the
            // same name. For example, with registered "A" and open list [A, B], "A" returns the
            // registered instance. The result is null if neither matches.
            if (_registeredContest != null && _registeredContest.DefineName == defineName)
            {
                return _registeredContest;
            }
            foreach (var contest in _registeringContests)
            {
                if (contest.DefineName == defineName)
                {
                    return contest;
                }
            }
            return null;
        }

        public int GetContestPresent()
        {
            var message = new GetContestPresentReqMsg();
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        private void RegisteredContestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the registered contest is forwarded without the property
            // name; listeners must read the state again themselves.
            OnRegisteredContestChanged?.Invoke(this);
        }

        private void HandleResotreContestRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ResotreContestRspMsg>();
            // On ErrorCode 0 the message must carry a contest, because its State and DefineName
            // are read straight after the assignment. On failure no state changes, but the
            // callback still runs with the error code.
            if (msg.ErrorCode == 0)
            {
                RegisteredContest = msg.Contest;
                // The countdown is reloaded only for a contest still in the Ready state; in any
                // other state it is left untouched.
                if (RegisteredContest.State == ContestState.Ready)
                {
                    ReadyCountDown.TotalSeconds = msg.RemainingReadyTime;
                    ReadyCountDown.Start();
                }
                RoundNumber = msg.RoundNumber;
                // Ranks are replaced as a whole rather than merged.
                _ranks.Clear();
                _ranks.AddRange(msg.Ranks);
                MyRank = msg.MyRank;
                ObsoleteScore = msg.ObsoleteScore;
                // This brings the requested name back in line with the contest the server holds.
                LastRegisteredContestDefineName = RegisteredContest.DefineName;
            }
            OnResotreContest?.Invoke(this, msg.ErrorCode);
        }

        private void HandleGetRegisteringContestsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetRegisteringContestsRspMsg>();
            if (msg.ErrorCode == 0)
            {
                // The list is replaced only on success, so a failed request keeps the last good
                // list.
                _registeringContests.Clear();
                _registeringContests.AddRange(msg.Contests);
            }
            OnGetRegisteringContests?.Invoke(this, msg.ErrorCode);
        }

        private void HandleRegisterContestRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RegisterContestRspMsg>();
            if (msg.ErrorCode == 0)
            {
                // The previous contest, if any, is detached by the setter before the new one is
                // attached.
                RegisteredContest = msg.Contest;
            }
            OnRegisterContest?.Invoke(this, msg.ErrorCode);
        }

        private void HandleUnregisterContestRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<UnregisterContestRspMsg>();
            if (msg.ErrorCode == 0)
            {
                // Clearing through the setter also unsubscribes and removes the contest from
                // ClientSyncManager.
                RegisteredContest = null;
            }
            OnUnregisterContest?.Invoke(this, msg.ErrorCode);
        }

        private void HandleNotifyContestReadyMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestReadyMsg>();
            // The countdown restarts from the server's remaining time, so the client follows the
            // server's clock rather than a local total.
            ReadyCountDown.TotalSeconds = msg.RemainingReadyTime;
            ReadyCountDown.Start();
            OnNotifyContestReady?.Invoke(this);
        }

        private void HandleNotifyContestStartedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestStartedMsg>();
            // Only the countdown changes here; the callback then fires with no other state
            // updated.
            ReadyCountDown.Stop();
            OnNotifyContestStarted?.Invoke(this);
        }

        private void HandleNotifyContestRoundStartedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestRoundStartedMsg>();
            // The round number, obsolete score and ranks come from the server before listeners are
            // told.
            RoundNumber = msg.RoundNumber;
            ObsoleteScore = msg.ObsoleteScore;
            _ranks.Clear();
            _ranks.AddRange(msg.Ranks);
            MyRank = msg.MyRank;
            OnNotifyRoundStarted?.Invoke(this);
        }

        private void HandleNotifyContestRoundFinishedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestRoundFinishedMsg>();
            _ranks.Clear();
            _ranks.AddRange(msg.Ranks);
            MyRank = msg.MyRank;
            IsObsoleted = msg.IsObsoleted;
            // Fights pending from the last settlement no longer count once the round has finished.
            PendingFightCount = 0;
            IsOver = msg.IsOver;
            IsBeforeOver = msg.IsBeforeOver;
            // The registered contest is cleared before the callback, so listeners already see
            // null. Ranks, MyRank and the flags are kept so the final result can still be shown.
            if (IsOver || IsObsoleted)
            {
                RegisteredContest = null;
            }
            OnNotifyRoundFinished?.Invoke(this);
        }

        private void HandleNotifyContestSettlementMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestSettlementMsg>();
            _ranks.Clear();
            _ranks.AddRange(msg.Ranks);
            MyRank = msg.MyRank;
            // Settlement is the only place PendingFightCount gets a nonzero value.
            PendingFightCount = msg.PendingFightCount;
            OnNotifySettlement?.Invoke(this);
        }

        private void HandleNotifyContestPassiveWarningMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestPassiveWarningMsg>();
            OnNotifyPassiveWarning?.Invoke(this);
        }

        private void HandleNotifyContestAbnormalWarningMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyContestAbnormalWarningMsg>();
            OnNotifyAbnormalWarning?.Invoke(this);
        }

        private void HandleGetContestPresentRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<GetContestPresentRspMsg>();
            // The error code and amount are passed on as received, and no state is kept.
            OnGetContestPresent?.Invoke(this, msg.ErrorCode, msg.Amount);
        }

        /// <summary>
        /// This field is changed only through RegisteredContest, so that subscription and sync stay
        /// paired.
        /// </summary>
        private Contest _registeredContest;
        /// <summary>
        /// The readonly lists keep one instance for the manager's lifetime, which the Ranks and
        /// RegisteringContests getters rely on.
        /// </summary>
        private readonly List<Contest> _registeringContests = new List<Contest>();
        private readonly List<ContestRank> _ranks = new List<ContestRank>();
    }
}
