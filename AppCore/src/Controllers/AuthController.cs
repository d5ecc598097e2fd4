/*
 * Handles client-side account authentication. Each public request method builds a request message
 * and sends it through the NetClientServiceManager singleton. It returns ErrorCode.NotConnected if
 * the send fails and 0 if it succeeds, and the server's answer arrives later in the matching
 * response handler registered in Start, which updates state and raises the corresponding callback.
 * Start must run before any request or response, because it loads the saved account, creates both
 * timers and registers the handlers; Stop undoes each of these. Account type, account and password
 * are written to PlayerPrefs after successful register, login, bind, rebind and password-change
 * responses, and on logout. After a successful login one timer periodically refreshes the token,
 * and another raises anti-addiction warnings for minors.
 */
using System;
using AppCore.Common;
using Common;
using Models;
using Models.Msgs;
using Network;
using UnityEngine;

namespace AppCore.Controllers {
    public class AuthController : Singleton<AuthController> {
        private const string KeyAccountType = "AccountType";
        private const string KeyAccount = "Account";
        private const string KeyPassword = "Password";
        /// <summary>
        /// Tick periods assigned to ITimer.Interval; the token refresh period is 600 times the
        /// warning check period.
        /// </summary>
        private const int AntiAddictionWarningTimerInterval = 1000;
        private const int UpdateTokenTimerInterval = 600000;

        /// <summary>
        /// One flag per warning reason: index 0 for the no-login time ranges, 1 for the ahead-time
        /// warning and 2 for expiry. A set flag stops that reason from being raised again, and the
        /// flags are cleared only in Start.
        /// </summary>
        private readonly bool[] _antiAddictionWarningStates = new bool[3];

        private Misc _misc;
        /// <summary>
        /// Absolute deadline in server time, set in the login and real-name handlers as
        /// ServerTimestamp.Instance.Now plus the remaining time the server reports.
        /// </summary>
        private long _antiAddictionExpiredTime;
        private ITimer _antiAddictionWarningTimer;
        private ITimer _updateTokenTimer;
        /// <summary>
        /// Local Unix time captured when a login request is sent successfully; HandleLoginRspMsg
        /// uses it to add the request's elapsed time to the server timestamp.
        /// </summary>
        private long _loginTimestamp;

        public AccountType AccountType { get; private set; }
        public string Account { get; private set; }
        public string Password { get; private set; }

        public bool IsLogined { get; private set; }

        public bool IsGuest { get; private set; }
        /// <summary>
        /// True when the server reported a guest login or the current platform marks the user as a
        /// third-party guest.
        /// </summary>
        public bool IsAnyGuest => IsGuest || Singleton<PlatformManager>.Instance.CurrentPlatform.IsThirdGuest;

        public string Token { get; private set; }
        public string LoginRawResult { get; private set; }

        public bool IsRealName { get; private set; }

        public int Age { get; private set; }

        public bool IsAdult => AgeHelper.IsAdult(Age);

        /// <summary>
        /// Clamped at zero, so an expired time of 1000 with Now at 1500 yields 0 instead of -500;
        /// the warning tick relies on reaching exactly 0 or below.
        /// </summary>
        public long AntiAddictionRemainingTime {
            get {
                var remainingTime = _antiAddictionExpiredTime - ServerTimestamp.Instance.Now;
                if(remainingTime < 0) {
                    remainingTime = 0;
                }
                return remainingTime;
            }
        }

        /// <summary>
        /// Each callback receives the controller and the response's error code, where 0 means
        /// success. OnSendSmsAuthCode also gets the code's validity time, and
        /// OnAuthenticateRealName gets the server message. OnLogin can also receive a local send
        /// error from the automatic login after registration.
        /// </summary>
        public Action<AuthController, int, int> OnSendSmsAuthCode { get; set; }
        public Action<AuthController, int> OnRegist { get; set; }
        public Action<AuthController, int> OnLogin { get; set; }
        public Action<AuthController, int> OnBindMobile { get; set; }
        public Action<AuthController, int> OnRebindMobile { get; set; }
        public Action<AuthController, int, string> OnAuthenticateRealName { get; set; }
        public Action<AuthController, AntiAddictionWarningReason> OnAntiAddictionWarning { get; set; }
        public Action<AuthController, int> OnModifyPassword { get; set; }
        public Action<AuthController, int> OnUpdateToken { get; set; }
        public Action<AuthController, int> OnSetIsThirdGuest { get; set; }
        public Action<AuthController> OnBeforeLogout { get; set; }
        public Action<AuthController> OnAfterLogout { get; set; }

        /// <summary>
        /// _misc is loaded first because the warning tick and the time-range check read it. Both
        /// timers are only activated by the login and real-name response handlers.
        /// </summary>
        public void Start() {
            _misc = Singleton<ConfigManager>.Instance.Get<Misc>("Misc.json");

            LoadAccount();

            _antiAddictionWarningTimer = TimerFactory.Instance.Create(TimerType.System, string.Empty, false);
            _antiAddictionWarningTimer.Interval = AntiAddictionWarningTimerInterval;
            _antiAddictionWarningTimer.OnTick += AntiAddictionWarningTimerTick;
            // Clears the per-reason flags so every warning can fire again after a restart.
            for(var i = 0; i < _antiAddictionWarningStates.Length; i++) {
                _antiAddictionWarningStates[i] = false;
            }

            _updateTokenTimer = TimerFactory.Instance.Create(TimerType.System, string.Empty, false);
            _updateTokenTimer.Interval = UpdateTokenTimerInterval;
            _updateTokenTimer.OnTick += UpdateTokenTimerTick;

            Singleton<NetClientServiceManager>.Instance.OnDisconnected += Disconnected;
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<SendSmsAuthCodeRspMsg>(HandleSendSmsAuthCodeRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RegistRspMsg>(HandleRegistRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<LoginRspMsg>(HandleLoginRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<BindMobileRspMsg>(HandleBindMobileRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RebindMobileRspMsg>(HandleRebindMobileRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<AuthenticateRealNameRspMsg>(HandleAuthenticateRealNameRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<ModifyPasswordRspMsg>(HandleModifyPasswordRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UpdateTokenRspMsg>(HandleUpdateTokenRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<SetIsThirdGuestRspMsg>(HandleSetIsThirdGuestRspMsg);
        }

        /// <summary>
        /// The null checks let Stop run when the timers were never created or were already
        /// destroyed. Each tick handler is detached before its timer is destroyed.
        /// </summary>
        public void Stop() {
            if(_antiAddictionWarningTimer != null) {
                _antiAddictionWarningTimer.Active = false;
                _antiAddictionWarningTimer.OnTick -= AntiAddictionWarningTimerTick;
                _antiAddictionWarningTimer.Destroy();
                _antiAddictionWarningTimer = null;
            }

            if(_updateTokenTimer != null) {
                _updateTokenTimer.Active = false;
                _updateTokenTimer.OnTick -= UpdateTokenTimerTick;
                _updateTokenTimer.Destroy();
                _updateTokenTimer = null;
            }

            Singleton<NetClientServiceManager>.Instance.OnDisconnected -= Disconnected;
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<SendSmsAuthCodeRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RegistRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<LoginRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<BindMobileRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RebindMobileRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<AuthenticateRealNameRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<ModifyPasswordRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UpdateTokenRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<SetIsThirdGuestRspMsg>();
        }

        /// <summary>
        /// A return of 0 only means the request was sent; the actual result and the code's validity
        /// time arrive through OnSendSmsAuthCode.
        /// </summary>
        public int SendSmsAuthCode(string nationCode, string mobile) {
            var req = new SendSmsAuthCodeReqMsg();
            req.NationCode = nationCode;
            req.Mobile = mobile;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// The credentials are kept in memory only after a successful send. HandleRegistRspMsg
        /// persists them on success and then logs in with them.
        /// </summary>
        public int Regist(string account, string password, string authCode) {
            var shareCode = Singleton<ShareManager>.Instance.Code;

            var req = new RegistReqMsg();
            req.PlatformId = Singleton<LiveController>.Instance.Config.PlatformId;
            req.Account = account;
            req.Password = password;
            req.AuthCode = authCode;
            req.Device = AppUniqueId.Value;
            // A SharerId of 0 is sent when there is no share code; the same rule applies in Login.
            req.SharerId = shareCode == null ? 0 : shareCode.SharerId;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }

            Account = req.Account;
            Password = req.Password;

            return 0;
        }

        /// <summary>
        /// Account, password, type and _loginTimestamp are set as soon as the send succeeds, before
        /// the server answers. They are persisted only by a successful login response.
        /// </summary>
        public int Login(AccountType accountType, string account, string password, bool isThirdGuest, string rawRequest) {
            var shareCode = Singleton<ShareManager>.Instance.Code;

            var req = new LoginReqMsg();
            req.PlatformId = Singleton<LiveController>.Instance.Config.PlatformId;
            req.AccountType = accountType;
            req.Account = account;
            req.Password = password;
            req.IsThirdGuest = isThirdGuest;
            req.RawRequst = rawRequest;
            req.Device = AppUniqueId.Value;
            req.EnabledAntiAddiction = Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction;
            req.SharerId = shareCode == null ? 0 : shareCode.SharerId;
            req.OperatingSystem = Singleton<LiveController>.Instance.OperatingSystem;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }

            Account = account;
            Password = password;
            AccountType = accountType;
            _loginTimestamp = UnixTimestamp.Now;
            return 0;
        }

        /// <summary>
        /// OnBeforeLogout runs while the credentials are still set. The cleared values are then
        /// saved, so the next LoadAccount sees them; passing false keeps that field for the next
        /// launch.
        /// </summary>
        public void Logout(bool clearAccount = true, bool clearPassword = true) {
            OnBeforeLogout?.Invoke(this);

            if(clearAccount) {
                Account = string.Empty;
            }

            if(clearPassword) {
                Password = string.Empty;
            }
            SaveAccount();

            // IsLogined is cleared and OnAfterLogout raised only after the connection is closed.
            Singleton<NetClientServiceManager>.Instance.Disconnect();
            IsLogined = false;
            OnAfterLogout?.Invoke(this);
        }

        public int BindMobile(string nationCode, string mobile, string password, string authCode) {
            var req = new BindMobileReqMsg();
            req.NationCode = nationCode;
            req.Mobile = mobile;
            req.Password = password;
            req.AuthCode = authCode;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        public int RebindMobile(string nationCode, string mobile, string password, string authCode) {
            var req = new RebindMobileReqMsg();
            req.NationCode = nationCode;
            req.Mobile = mobile;
            req.Password = password;
            req.AuthCode = authCode;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// The new password replaces the in-memory one at send time. HandleModifyPasswordRspMsg
        /// persists it only if the server accepts the change.
        /// </summary>
        public int ModifyPassword(string account, string oldPassword, string newPassword, string authCode) {
            var req = new ModifyPasswordReqMsg();
            req.PlatformId = Singleton<LiveController>.Instance.Config.PlatformId;
            req.Account = account;
            req.OldPassword = oldPassword;
            req.NewPassword = newPassword;
            req.AuthCode = authCode;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            Account = account;
            Password = newPassword;
            return 0;
        }

        /// <summary>
        /// Also called from the token timer tick, which ignores the return value, so a failed send
        /// is simply retried on the next tick.
        /// </summary>
        public int UpdateToken() {
            var req = default(UpdateTokenReqMsg);
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        public int AuthenticateRealName(string name, string idCard) {
            var req = new AuthenticateRealNameReqMsg();
            req.Name = name;
            req.IdCard = idCard;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        /// <summary>
        /// Persists the account type immediately, unlike account and password, which are saved only
        /// after a successful server response or on logout.
        /// </summary>
        public void SetAccountType(AccountType accountType) {
            AccountType = accountType;
            PlayerPrefs.SetInt(KeyAccountType, (int)AccountType);
        }

        /// <summary>
        /// The response handler only reports the error code and changes no local state.
        /// </summary>
        public int SetIsThirdGuest(bool isThirdGuest) {
            var req = new SetIsThirdGuestReqMsg();
            req.IsThirdGuest = isThirdGuest;
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req)) {
                return ErrorCode.NotConnected;
            }
            return 0;
        }

        private void SaveAccount() {
            PlayerPrefs.SetInt(KeyAccountType, (int)AccountType);
            PlayerPrefs.SetString(KeyAccount, Account);
            PlayerPrefs.SetString(KeyPassword, Password);
        }

        private void LoadAccount() {
            // When nothing is stored, the defaults are AccountType.Default and empty strings.
            AccountType = (AccountType)PlayerPrefs.GetInt(KeyAccountType, (int)AccountType.Default);
            Account = PlayerPrefs.GetString(KeyAccount, string.Empty);
            Password = PlayerPrefs.GetString(KeyPassword, string.Empty);
        }

        /// <summary>
        /// Compares the server time of day against each configured range and returns true on the
        /// first match; an empty range list gives false.
        /// </summary>
        private bool InUnderageCannotLoginTimeRanges() {
            var now = ServerTimestamp.Instance.NowDateTime;
            foreach(var range in _misc.UnderageCannotLoginTimeRanges) {
                if(range.In(now.Hour, now.Minute, now.Second)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each reason is raised at most once. For example, with AntiAddictionWarningAheadTime at
        /// 300 and 250 remaining, AheadTime fires; later, at 0 remaining, Expired fires. If the
        /// first tick already sees 0 remaining, both AheadTime and Expired fire in that same tick,
        /// because 0 is also within the ahead time.
        /// </summary>
        private void AntiAddictionWarningTimerTick(ITimer sender) {
            if(!_antiAddictionWarningStates[0] && InUnderageCannotLoginTimeRanges()) {
                _antiAddictionWarningStates[0] = true;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.InUnderageCannotLoginTimeRanges);
            }
            if(!_antiAddictionWarningStates[1] && AntiAddictionRemainingTime <= _misc.AntiAddictionWarningAheadTime) {
                _antiAddictionWarningStates[1] = true;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.AheadTime);
            }
            if(!_antiAddictionWarningStates[2] && AntiAddictionRemainingTime <= 0) {
                _antiAddictionWarningStates[2] = true;
                // Expiry stops the timer, so a time-range warning not yet raised is not raised
                // until the timer is activated again.
                _antiAddictionWarningTimer.Active = false;
                OnAntiAddictionWarning?.Invoke(this, AntiAddictionWarningReason.Expired);
            }
        }

        private void UpdateTokenTimerTick(ITimer sender) {
            UpdateToken();
        }

        /// <summary>
        /// Stops both timers and marks the user as logged out; account, password and token stay in
        /// memory.
        /// </summary>
        private void Disconnected(NetClientServiceManager sender) {
            _antiAddictionWarningTimer.Active = false;
            _updateTokenTimer.Active = false;
            IsLogined = false;
        }

        private void HandleSendSmsAuthCodeRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<SendSmsAuthCodeRspMsg>();
            OnSendSmsAuthCode?.Invoke(this, rsp.ErrorCode, rsp.ValidityTime);
        }

        /// <summary>
        /// The account is saved before OnRegist so listeners already see it persisted. On success
        /// it immediately logs in as a default account type with the registered credentials.
        /// Because a failed send produces no LoginRspMsg, that error is reported through OnLogin
        /// directly.
        /// </summary>
        private void HandleRegistRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<RegistRspMsg>();
            if(rsp.ErrorCode == 0) {
                SaveAccount();
            }
            OnRegist?.Invoke(this, rsp.ErrorCode);

            if(rsp.ErrorCode == 0) {
                var errorCode = Login(AccountType.Default, Account, Password, false, string.Empty);
                if(errorCode != 0) {
                    OnLogin?.Invoke(this, errorCode);
                }
            }
        }

        private void HandleLoginRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<LoginRspMsg>();
            if(rsp.ErrorCode == 0) {
                // Elapsed local time since the request was sent is added to the server's
                // timestamp. For example, if the request went out at 100 and the response arrives
                // at 103 with a server time of 5000, Setup receives 5003.
                var intervals = UnixTimestamp.Now - _loginTimestamp;
                Singleton<InternalServerTimestamp>.Instance.Setup(rsp.ServerTimestamp + intervals, rsp.ServerBaseUtcOffset);
                IsGuest = rsp.IsGuest;
                Token = rsp.Token;
                LoginRawResult = rsp.RawResult;
                IsRealName = rsp.IsRealName;
                Age = rsp.Age;
                // Computed after Setup, so the deadline is based on the newly set server time.
                _antiAddictionExpiredTime = ServerTimestamp.Instance.Now + rsp.AntiAddictionRemainingTime;
                // The warning timer runs only for real-name-verified minors when anti-addiction is
                // enabled, while the token refresh timer starts on every successful login.
                if(Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction && IsRealName && !IsAdult) {
                    _antiAddictionWarningTimer.Active = true;
                }
                _updateTokenTimer.Active = true;
                SaveAccount();
                IsLogined = true;
            }
            // Raised for both success and failure, after state is updated and saved on success.
            OnLogin?.Invoke(this, rsp.ErrorCode);
        }

        private void HandleBindMobileRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<BindMobileRspMsg>();
            if(rsp.ErrorCode == 0) {
                // A successful bind returns the account, password and guest status from the
                // server, replacing the local values before saving.
                Account = rsp.Account;
                Password = rsp.Password;
                IsGuest = rsp.IsGuest;
                SaveAccount();
            }
            OnBindMobile?.Invoke(this, rsp.ErrorCode);
        }

        private void HandleRebindMobileRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<RebindMobileRspMsg>();
            if(rsp.ErrorCode == 0) {
                // Rebinding changes only the account; the stored password is kept.
                Account = rsp.Account;
                SaveAccount();
            }
            OnRebindMobile?.Invoke(this, rsp.ErrorCode);
        }

        private void HandleAuthenticateRealNameRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<AuthenticateRealNameRspMsg>();
            if(rsp.ErrorCode == 0) {
                IsRealName = rsp.IsRealName;
                Age = rsp.Age;
                _antiAddictionExpiredTime = ServerTimestamp.Instance.Now + rsp.AntiAddictionRemainingTime;
                // Unlike the login handler, this does not check IsRealName; only anti-addiction
                // being enabled and the age decide whether warnings start.
                if(Singleton<LiveController>.Instance.ClientConfig.EnabledAntiAddiction && !IsAdult) {
                    _antiAddictionWarningTimer.Active = true;
                }
            }
            OnAuthenticateRealName?.Invoke(this, rsp.ErrorCode, rsp.Message);
        }

        private void HandleModifyPasswordRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<ModifyPasswordRspMsg>();
            if(rsp.ErrorCode == 0) {
                SaveAccount();
            }
            OnModifyPassword?.Invoke(this, rsp.ErrorCode);
        }

        private void HandleUpdateTokenRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<UpdateTokenRspMsg>();
            // The token is replaced only on success; after a failed refresh the old token stays
            // and the timer keeps running.
            if(rsp.ErrorCode == 0) {
                Token = rsp.Token;
            }
            OnUpdateToken?.Invoke(this, rsp.ErrorCode);
        }

        private void HandleSetIsThirdGuestRspMsg(INetClientService service, NetPackage package) {
            var rsp = package.GetMessage<SetIsThirdGuestRspMsg>();
            OnSetIsThirdGuest?.Invoke(this, rsp.ErrorCode);
        }
    }
}
