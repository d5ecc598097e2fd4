// Stand-in for the game's servers: the account and session handlers (SMS code, regist, login and the QQ game hall's login, token, ping, real name, mobile binding, password).
using System;
using System.Linq;
using Common;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        /// <summary>005 PlatformId.QQGameHall.</summary>
        private const int QQGameHallPlatformId = 1;

        private readonly ServerState _state = new ServerState();
        private GameConfig _gameConfig;

        /// <summary>
        /// The accounts, players and codes; read it inside WithState when the server is running.
        /// </summary>
        public ServerState State => _state;

        /// <summary>
        /// Test hook: the server's local time, for the minors' curfew, ages and the play-time day.
        /// </summary>
        public Func<DateTime> Clock { get; set; } = () => DateTime.Now;

        private GameConfig Config => _gameConfig ?? (_gameConfig = new GameConfig(() => Resources?.Folder));

        /// <summary>
        /// Reads the state under the handlers' lock (handlers run on network threads).
        /// </summary>
        public T WithState<T>(Func<ServerState, T> read)
        {
            lock (_lock)
                return read(_state);
        }

        /// <summary>
        /// Test hook: the SMS code last sent to a mobile number ("13800000000" or "86_13800000000") and not used yet; null when none.
        /// </summary>
        public string LastSmsCode(string mobile)
        {
            lock (_lock)
                return _state.SmsCodes.TryGetValue(ServerState.MobileKey(mobile), out var sms) ? sms.Code : null;
        }

        private void RegisterAccountHandlers()
        {
            On<SendSmsAuthCodeReqMsg>(HandleSendSmsAuthCode);
            On<RegistReqMsg>(HandleRegist);
            On<LoginReqMsg>(HandleLogin);
            On<UpdateTokenReqMsg>(HandleUpdateToken);
            On<PingReqMsg>((session, req) => session.Send(new PingRspMsg { Timestamp = req.Timestamp }));
            On<AuthenticateRealNameReqMsg>(HandleAuthenticateRealName);
            On<BindMobileReqMsg>(HandleBindMobile);
            On<RebindMobileReqMsg>(HandleRebindMobile);
            On<ModifyPasswordReqMsg>(HandleModifyPassword);
            On<SetIsThirdGuestReqMsg>(HandleSetIsThirdGuest);
        }

        private void HandleSendSmsAuthCode(Session session, SendSmsAuthCodeReqMsg req)
        {
            var nationCode = (req.NationCode ?? string.Empty).Trim();
            var mobile = (req.Mobile ?? string.Empty).Trim();
            if (!Telephone.CheckNationCode(nationCode) || !ServerState.IsMobile(mobile))
            {
                session.Send(new SendSmsAuthCodeRspMsg { ErrorCode = ServerErrorCode.InvalidArgument });
                return;
            }
            var validity = _settings.SmsCodeValiditySeconds;
            _state.SmsCodes[mobile] = new SmsCode
            {
                NationCode = nationCode,
                Mobile = mobile,
                Code = _state.NewSmsCode(),
                ExpiresAtUtc = DateTime.UtcNow.AddSeconds(validity),
            };
            session.Send(new SendSmsAuthCodeRspMsg { ErrorCode = 0, ValidityTime = validity });
        }

        /// <summary>
        /// Three kinds: a guest (account == device id, no code: only with EnabledGuestRegist), a plain account
        /// (no code: not with EnabledOnlyMobileRegist) and a mobile account ("86_&lt;mobile&gt;" with the SMS code).
        /// </summary>
        private void HandleRegist(Session session, RegistReqMsg req)
        {
            session.Send(new RegistRspMsg { ErrorCode = Regist(req) });
        }

        private int Regist(RegistReqMsg req)
        {
            var name = (req.Account ?? string.Empty).Trim();
            if (name.Length == 0 || string.IsNullOrEmpty(req.Password))
                return ServerErrorCode.InvalidArgument;
            if (_state.AccountsByName.ContainsKey(name))
                return ServerErrorCode.AccountExists;

            var config = _settings.ClientConfig;
            var isGuest = false;
            string mobile = null;
            if (string.IsNullOrEmpty(req.AuthCode))
            {
                if (name == req.Device)
                {
                    if (!config.EnabledGuestRegist)
                        return ServerErrorCode.GuestRegistDisabled;
                    isGuest = true;
                }
                else if (config.EnabledOnlyMobileRegist)
                {
                    return ServerErrorCode.MobileRegistOnly;
                }
            }
            else
            {
                if (!ServerState.IsMobile(ServerState.MobileKey(name)))
                    return ServerErrorCode.InvalidArgument;
                if (!_state.TakeSmsCode(name, req.AuthCode))
                    return ServerErrorCode.WrongAuthCode;
                mobile = name;
            }

            var account = _state.AddAccount(name, req.Password);
            account.IsGuest = isGuest;
            account.Mobile = mobile;
            account.PlatformId = req.PlatformId;
            account.Device = req.Device;
            account.SharerId = req.SharerId;
            return 0;
        }

        private void HandleLogin(Session session, LoginReqMsg req)
        {
            var rsp = new LoginRspMsg { ErrorCode = Login(session, req, out var account) };
            if (rsp.ErrorCode == 0)
            {
                rsp.ServerTimestamp = UnixTimestamp.Now;
                rsp.ServerBaseUtcOffset = TimeZoneInfo.Local.BaseUtcOffset;
                rsp.IsGuest = account.IsGuest;
                rsp.Token = account.Token;
                rsp.RawResult = string.Empty;
                rsp.IsRealName = account.IsRealName;
                rsp.Age = AgeOf(account);
                rsp.AntiAddictionRemainingTime = AntiAddictionRemainingTime(account, req.EnabledAntiAddiction);
            }
            session.Send(rsp);
        }

        private int Login(Session session, LoginReqMsg req, out Account account)
        {
            account = null;
            if (req.AccountType != AccountType.Default)
                return ServerErrorCode.UnsupportedAccountType;
            var name = (req.Account ?? string.Empty).Trim();
            // The QQ game hall's login: the openid as account, no password, the hall's key as the raw request.
            var hall = req.PlatformId == QQGameHallPlatformId;
            if (hall && string.IsNullOrEmpty(req.RawRequst))
                return ServerErrorCode.InvalidArgument;
            if (hall && name.Length > 0 && !_state.AccountsByName.ContainsKey(name))
            {
                var made = _state.AddAccount(name, string.Empty);
                made.PlatformId = req.PlatformId;
                made.IsHallAccount = true;
            }
            if (name.Length == 0 || !_state.AccountsByName.TryGetValue(name, out account))
                return ServerErrorCode.AccountNotFound;
            // A hall account signs in only through the hall, the others only with their password.
            if (hall != account.IsHallAccount)
                return ServerErrorCode.WrongPassword;
            // The client sends MD5 hex texts, in lower case from the login panel and upper case from the bind view.
            if (!hall && !string.Equals(account.Password, req.Password, StringComparison.OrdinalIgnoreCase))
                return ServerErrorCode.WrongPassword;

            if (IsLimitedMinor(account, req.EnabledAntiAddiction))
            {
                if (InCurfew())
                    return ServerErrorCode.UnderageCurfew;
                if (AntiAddictionRemainingTime(account, true) <= 0)
                    return ServerErrorCode.PlayTimeUsedUp;
            }

            // A new login on the same connection ends the previous account's session.
            SessionClosed(session);
            session.UserId = account.UserId;
            session.LoginTime = DateTime.UtcNow;
            account.Token = _state.NewToken();
            account.IsThirdGuest = req.IsThirdGuest;
            account.Device = req.Device;
            return 0;
        }

        private void HandleUpdateToken(Session session, UpdateTokenReqMsg req)
        {
            var account = _state.FindAccount(session.UserId);
            if (account == null)
            {
                session.Send(new UpdateTokenRspMsg { ErrorCode = ServerErrorCode.NotLogin });
                return;
            }
            account.Token = _state.NewToken();
            session.Send(new UpdateTokenRspMsg { ErrorCode = 0, Token = account.Token });
        }

        /// <summary>
        /// Checks the ID card (length, digits, birth date, check digit), stores name and number, and answers the
        /// age from the birth date and, for a minor, the play time left today.
        /// </summary>
        private void HandleAuthenticateRealName(Session session, AuthenticateRealNameReqMsg req)
        {
            var rsp = new AuthenticateRealNameRspMsg();
            var account = _state.FindAccount(session.UserId);
            var name = (req.Name ?? string.Empty).Trim();
            var idCard = (req.IdCard ?? string.Empty).Trim().ToUpperInvariant();
            if (account == null)
            {
                rsp.ErrorCode = ServerErrorCode.NotLogin;
            }
            else if (account.IsRealName)
            {
                rsp.ErrorCode = ServerErrorCode.AlreadyRealName;
                rsp.Message = "该账号已完成实名认证";
            }
            else if (name.Length < 2 || name.Any(char.IsDigit))
            {
                rsp.ErrorCode = ServerErrorCode.InvalidArgument;
                rsp.Message = "姓名格式不正确";
            }
            else if (!IdCard.TryGetBirthday(idCard, Clock(), out var birthday))
            {
                rsp.ErrorCode = ServerErrorCode.InvalidIdCard;
                rsp.Message = "身份证号码格式不正确";
            }
            else
            {
                account.RealName = name;
                account.IdCard = idCard;
                account.Birthday = birthday;
                rsp.ErrorCode = 0;
                rsp.IsRealName = true;
                rsp.Age = AgeOf(account);
                rsp.AntiAddictionRemainingTime = AntiAddictionRemainingTime(account, false);
            }
            session.Send(rsp);
        }

        /// <summary>
        /// A guest account becomes the mobile account "86_&lt;mobile&gt;" with the given password.
        /// </summary>
        private void HandleBindMobile(Session session, BindMobileReqMsg req)
        {
            var rsp = new BindMobileRspMsg();
            var account = _state.FindAccount(session.UserId);
            var code = CheckNewMobile(account, req.NationCode, req.Mobile, req.Password, req.AuthCode, out var newName);
            if (code == 0 && !account.IsGuest)
                code = ServerErrorCode.WrongAccountKind;
            if (code == 0 && !_state.TakeSmsCode(newName, req.AuthCode))
                code = ServerErrorCode.WrongAuthCode;
            if (code == 0)
            {
                _state.RenameAccount(account, newName);
                account.Mobile = newName;
                account.Password = req.Password;
                account.IsGuest = false;
                rsp.Account = account.Name;
                rsp.Password = account.Password;
                rsp.IsGuest = false;
            }
            rsp.ErrorCode = code;
            session.Send(rsp);
        }

        /// <summary>
        /// A mobile (or plain) account moves to another mobile number; the password must be the account's.
        /// </summary>
        private void HandleRebindMobile(Session session, RebindMobileReqMsg req)
        {
            var rsp = new RebindMobileRspMsg();
            var account = _state.FindAccount(session.UserId);
            var code = CheckNewMobile(account, req.NationCode, req.Mobile, req.Password, req.AuthCode, out var newName);
            if (code == 0 && account.IsGuest)
                code = ServerErrorCode.WrongAccountKind;
            if (code == 0 && !string.Equals(account.Password, req.Password, StringComparison.OrdinalIgnoreCase))
                code = ServerErrorCode.WrongPassword;
            if (code == 0 && !_state.TakeSmsCode(newName, req.AuthCode))
                code = ServerErrorCode.WrongAuthCode;
            if (code == 0)
            {
                _state.RenameAccount(account, newName);
                account.Mobile = newName;
                rsp.Account = account.Name;
            }
            rsp.ErrorCode = code;
            session.Send(rsp);
        }

        private int CheckNewMobile(Account account, string nationCode, string mobile, string password, string authCode, out string newName)
        {
            newName = null;
            if (account == null)
                return ServerErrorCode.NotLogin;
            nationCode = (nationCode ?? string.Empty).Trim();
            mobile = (mobile ?? string.Empty).Trim();
            if (!Telephone.CheckNationCode(nationCode) || !ServerState.IsMobile(mobile) || string.IsNullOrEmpty(password))
                return ServerErrorCode.InvalidArgument;
            if (string.IsNullOrEmpty(authCode))
                return ServerErrorCode.WrongAuthCode;
            newName = Telephone.Make(nationCode, mobile);
            if (_state.AccountsByName.ContainsKey(newName))
                return ServerErrorCode.AccountExists;
            return 0;
        }

        /// <summary>
        /// With an SMS code (forgotten password: the account is "86_&lt;mobile&gt;") or with the old password.
        /// </summary>
        private void HandleModifyPassword(Session session, ModifyPasswordReqMsg req)
        {
            var rsp = new ModifyPasswordRspMsg();
            var name = (req.Account ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(req.NewPassword))
                rsp.ErrorCode = ServerErrorCode.InvalidArgument;
            else if (!_state.AccountsByName.TryGetValue(name, out var account))
                rsp.ErrorCode = ServerErrorCode.AccountNotFound;
            else if (!string.IsNullOrEmpty(req.AuthCode) ? !_state.TakeSmsCode(account.Mobile ?? name, req.AuthCode)
                     : !string.Equals(account.Password, req.OldPassword, StringComparison.OrdinalIgnoreCase))
                rsp.ErrorCode = string.IsNullOrEmpty(req.AuthCode) ? ServerErrorCode.WrongPassword : ServerErrorCode.WrongAuthCode;
            else
            {
                account.Password = req.NewPassword;
                rsp.Password = req.NewPassword;
            }
            session.Send(rsp);
        }

        private void HandleSetIsThirdGuest(Session session, SetIsThirdGuestReqMsg req)
        {
            var account = _state.FindAccount(session.UserId);
            if (account != null)
                account.IsThirdGuest = req.IsThirdGuest;
            session.Send(new SetIsThirdGuestRspMsg { ErrorCode = account == null ? ServerErrorCode.NotLogin : 0 });
        }

        // ---- real name and anti-addiction ----

        private int AgeOf(Account account) => account.IsRealName ? IdCard.Age(account.Birthday, Clock()) : 0;

        /// <summary>
        /// A real-named minor while anti-addiction is on (the live config's switch or the client's, whichever is on).
        /// </summary>
        private bool IsLimitedMinor(Account account, bool requestEnabled)
        {
            var enabled = requestEnabled || _settings.ClientConfig.EnabledAntiAddiction;
            return enabled && account.IsRealName && !AgeHelper.IsAdult(AgeOf(account));
        }

        /// <summary>
        /// Seconds a limited minor may still play today (MinorDailyPlaySeconds less the time of today's
        /// sessions); 0 for everyone else, who has no limit.
        /// </summary>
        private long AntiAddictionRemainingTime(Account account, bool requestEnabled)
        {
            if (!IsLimitedMinor(account, requestEnabled))
                return 0;
            var played = PlayedToday(account);
            foreach (var session in _sessions)
            {
                if (session.UserId == account.UserId)
                    played += (long)(DateTime.UtcNow - session.LoginTime).TotalSeconds;
            }
            return Math.Max(0, _settings.MinorDailyPlaySeconds - played);
        }

        private long PlayedToday(Account account)
        {
            var today = Clock().Date;
            if (account.PlayDay != today)
            {
                account.PlayDay = today;
                account.PlayedSeconds = 0;
            }
            return account.PlayedSeconds;
        }

        /// <summary>
        /// Misc.UnderageCannotLoginTimeRanges ({"MinValue": "22:00:00", "MaxValue": "23:59:59"}, both ends included).
        /// </summary>
        private bool InCurfew()
        {
            var now = Clock().TimeOfDay;
            now = new TimeSpan(now.Hours, now.Minutes, now.Seconds);
            if (!(Config.Misc?["UnderageCannotLoginTimeRanges"] is JArray ranges))
                return false;
            foreach (var range in ranges)
            {
                if (TimeSpan.TryParse((string)range["MinValue"], out var min) && TimeSpan.TryParse((string)range["MaxValue"], out var max)
                    && min <= now && now <= max)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A connection closed (or logged in again): its play time counts toward the account's day; his friends are told his info (offline).
        /// </summary>
        private void SessionClosed(Session session)
        {
            var account = _state.FindAccount(session.UserId);
            if (account == null)
                return;
            PlayedToday(account);
            account.PlayedSeconds += (long)(DateTime.UtcNow - session.LoginTime).TotalSeconds;
            session.UserId = 0;
            TellFriendsInfo(account.UserId);
        }
    }
}
