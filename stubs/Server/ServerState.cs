// Stand-in for the game's servers: the small in-memory state the handlers answer from, the error codes and the helpers they share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Models;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// Error codes the stand-in answers, each with its text in Config/ErrorCode.json. 6, 10 and 18 are the client's own
    /// (PlayerCurrencyHelperImpl, Models.ErrorCode); 103 is what 005 Login.OnRegister reads as "the account exists".
    /// </summary>
    public static class ServerErrorCode
    {
        public const int Success = 0;
        /// <summary>The request needs a logged-in account (client: NotLogin).</summary>
        public const int NotLogin = 10;
        /// <summary>The nickname is taken or holds an illegal word (client: NickNameExists).</summary>
        public const int NickNameRefused = 18;
        /// <summary>A field is empty or malformed (account, password, mobile number, nickname...).</summary>
        public const int InvalidArgument = 100;
        public const int AccountNotFound = 101;
        public const int WrongPassword = 102;
        public const int AccountExists = 103;
        /// <summary>The SMS code is wrong, used or expired.</summary>
        public const int WrongAuthCode = 104;
        /// <summary>A guest regist while the live config's EnabledGuestRegist is off.</summary>
        public const int GuestRegistDisabled = 105;
        /// <summary>A regist without an SMS code while EnabledOnlyMobileRegist is on.</summary>
        public const int MobileRegistOnly = 106;
        /// <summary>The ID card number is not 18 characters with a valid birth date and check digit.</summary>
        public const int InvalidIdCard = 107;
        public const int AlreadyRealName = 108;
        /// <summary>A real-named minor logging in during the curfew (Misc.UnderageCannotLoginTimeRanges).</summary>
        public const int UnderageCurfew = 109;
        /// <summary>A real-named minor whose play time for today is used up.</summary>
        public const int PlayTimeUsedUp = 110;
        /// <summary>The request needs the player: EnterGame first.</summary>
        public const int NotInGame = 111;
        public const int RoleAlreadyTaken = 112;
        /// <summary>The client's own code for too few diamonds (PlayerCurrencyHelperImpl).</summary>
        public const int NotEnoughDiamond = 6;
        /// <summary>A third-party account type: no platform SDK checks it here.</summary>
        public const int UnsupportedAccountType = 114;
        /// <summary>BindMobile is for guest accounts, RebindMobile for the others.</summary>
        public const int WrongAccountKind = 115;
        /// <summary>CreatePlayer for an account whose player already has a name.</summary>
        public const int PlayerExists = 116;
        /// <summary>TakeDefaultRole before the nickname is set.</summary>
        public const int NickNameNotSet = 117;
    }

    public class Account
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        /// <summary>As the client sent it (an MD5 hex text, or the device id for a guest).</summary>
        public string Password { get; set; }
        public bool IsGuest { get; set; }
        public bool IsThirdGuest { get; set; }
        public int PlatformId { get; set; }
        /// <summary>Made by the QQ game hall's login (the openid as name, no password).</summary>
        public bool IsHallAccount { get; set; }
        public string Device { get; set; }
        public int SharerId { get; set; }
        /// <summary>"86_13800000000" once a mobile number is registered or bound.</summary>
        public string Mobile { get; set; }
        public string Token { get; set; }

        public string RealName { get; set; }
        public string IdCard { get; set; }
        public DateTime Birthday { get; set; }
        public bool IsRealName => IdCard != null;

        /// <summary>Play time counted for PlayDay (finished sessions only), in seconds.</summary>
        public DateTime PlayDay { get; set; }
        public long PlayedSeconds { get; set; }
    }

    public class SmsCode
    {
        public string NationCode { get; set; }
        public string Mobile { get; set; }
        public string Code { get; set; }
        public DateTime ExpiresAtUtc { get; set; }
    }

    public class OperationReport
    {
        public int UserId { get; set; }
        public OperationLogReason Reason { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// Accounts by name and by user id, players by user id, SMS codes by mobile number. Handlers use it
    /// under the host's lock.
    /// </summary>
    public class ServerState
    {
        private readonly Random _random = new Random();
        private int _nextUserId = 10001;
        private long _nextSyncId = 1;

        public Dictionary<string, Account> AccountsByName { get; } = new Dictionary<string, Account>(StringComparer.Ordinal);
        public Dictionary<int, Account> AccountsById { get; } = new Dictionary<int, Account>();
        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();
        public Dictionary<string, SmsCode> SmsCodes { get; } = new Dictionary<string, SmsCode>(StringComparer.Ordinal);
        public List<OperationReport> OperationReports { get; } = new List<OperationReport>();

        public int NewUserId() => _nextUserId++;

        /// <summary>Sync ids are unique across every object sent, as the client's ClientSyncManager needs.</summary>
        public long NewSyncId() => _nextSyncId++;

        public string NewToken() => Guid.NewGuid().ToString("N");

        public string NewSmsCode() => _random.Next(0, 1000000).ToString("D6", CultureInfo.InvariantCulture);

        public Account AddAccount(string name, string password)
        {
            var account = new Account { UserId = NewUserId(), Name = name, Password = password };
            AccountsByName.Add(name, account);
            AccountsById.Add(account.UserId, account);
            return account;
        }

        public void RenameAccount(Account account, string newName)
        {
            AccountsByName.Remove(account.Name);
            account.Name = newName;
            AccountsByName.Add(newName, account);
        }

        public Account FindAccount(int userId) => userId != 0 && AccountsById.TryGetValue(userId, out var account) ? account : null;

        public Player FindPlayer(int userId) => userId != 0 && Players.TryGetValue(userId, out var player) ? player : null;

        /// <summary>
        /// The mobile digits of "86_13800000000" or "13800000000": the key of SmsCodes.
        /// </summary>
        public static string MobileKey(string mobileOrAccount)
        {
            if (Telephone.Parse(mobileOrAccount, out _, out var mobile))
                return mobile;
            return (mobileOrAccount ?? string.Empty).Trim();
        }

        /// <summary>ASCII digits, 5 to 15 of them.</summary>
        public static bool IsMobile(string mobile)
        {
            if (string.IsNullOrEmpty(mobile) || mobile.Length < 5 || mobile.Length > 15)
                return false;
            foreach (var c in mobile)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        /// <summary>True (and the code is used up) when the code is the one sent to that mobile and still valid.</summary>
        public bool TakeSmsCode(string mobileOrAccount, string code)
        {
            var key = MobileKey(mobileOrAccount);
            if (string.IsNullOrEmpty(code) || !SmsCodes.TryGetValue(key, out var sms))
                return false;
            if (sms.ExpiresAtUtc < DateTime.UtcNow || sms.Code != code.Trim())
                return false;
            SmsCodes.Remove(key);
            return true;
        }
    }

    /// <summary>
    /// Chinese resident ID card numbers: 17 digits and a check digit (0-9 or X, ISO 7064 MOD 11-2), the
    /// birth date at positions 7-14 (yyyyMMdd).
    /// </summary>
    public static class IdCard
    {
        private static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
        private const string CheckDigits = "10X98765432";

        public static bool TryGetBirthday(string idCard, DateTime today, out DateTime birthday)
        {
            birthday = default;
            if (idCard == null || idCard.Length != 18)
                return false;
            for (var i = 0; i < 17; i++)
            {
                if (idCard[i] < '0' || idCard[i] > '9')
                    return false;
            }
            if (char.ToUpperInvariant(idCard[17]) != CheckDigit(idCard.Substring(0, 17)))
                return false;
            if (!DateTime.TryParseExact(idCard.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday))
                return false;
            return birthday.Year >= 1900 && birthday <= today.Date;
        }

        /// <summary>The check digit of the first 17 digits.</summary>
        public static char CheckDigit(string first17)
        {
            var sum = 0;
            for (var i = 0; i < 17; i++)
                sum += (first17[i] - '0') * Weights[i];
            return CheckDigits[sum % 11];
        }

        /// <summary>A well-formed number for a birth date (area code 110101, sequence 001): for tests and tools.</summary>
        public static string Make(DateTime birthday, string area = "110101", string sequence = "001")
        {
            var first17 = area + birthday.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + sequence;
            return first17 + CheckDigit(first17);
        }

        public static int Age(DateTime birthday, DateTime today)
        {
            var age = today.Year - birthday.Year;
            if (today.Month < birthday.Month || (today.Month == birthday.Month && today.Day < birthday.Day))
                age--;
            return Math.Max(age, 0);
        }
    }

    /// <summary>
    /// Reads the game's config tables (Config/*.json of the resource folder) as the client does, fresh on
    /// each call so a test's edit counts.
    /// </summary>
    public class GameConfig
    {
        private readonly Func<string> _folder;

        public GameConfig(Func<string> folder)
        {
            _folder = folder;
        }

        public JToken Get(string fileName)
        {
            var folder = _folder();
            if (folder == null)
                return null;
            var path = Path.Combine(folder, "Config", fileName);
            return File.Exists(path) ? JToken.Parse(File.ReadAllText(path)) : null;
        }

        public JObject Misc => Get("Misc.json") as JObject;

        public int MiscInt(string name, int fallback)
        {
            var value = Misc?[name];
            return value != null && value.Type == JTokenType.Integer ? value.Value<int>() : fallback;
        }

        public string MiscString(string name, string fallback)
        {
            var value = Misc?[name];
            return value != null && value.Type == JTokenType.String ? value.Value<string>() : fallback;
        }
    }
}
