/*
 * Serves display text from one JSON token that Init fetches from the ConfigManager singleton under
 * the name "Language". GetText looks a key up on every call and returns the key itself when the
 * token has no such entry. Each named static property reads one fixed key on its first non-empty
 * read and keeps the string in its own static field, so later reads skip the JSON. All lookups
 * index the shared token directly, so Init has to run before the first GetText call or property
 * read. Calling Init again swaps the token but leaves texts already cached in the fields as they
 * were.
 */
using UnityEngine;
using Common;
using Newtonsoft.Json.Linq;

/// <summary>
/// Holds no instance members; all state is the shared token plus one private cache field per text
/// property, and callers reach everything through static members.
/// </summary>
public class Language
{
    /// <summary>
    /// Shared by GetText and every property getter. It stays null until Init assigns it, so any
    /// lookup before Init throws NullReferenceException at the indexer.
    /// </summary>
    static JToken language;

    /// <summary>
    /// Performs a fresh lookup on every call and caches nothing, so it always reflects the token
    /// Init stored last. Example: with {"Buy":"X"} loaded, GetText("Buy") returns "X" and
    /// GetText("Nope") returns "Nope".
    /// </summary>
    public static string GetText(string Key)
    {
        // When the token is a JSON object, a missing property yields C# null here instead of
        // throwing. The fallback below tests for that null. Matching is ordinal and
        // case-sensitive, so "buy" does not find "Buy".
        JToken JTS = language[Key];
        // A key that is present with a JSON null value comes back as a non-null token whose
        // ToString is an empty string. In that case the caller gets "" rather than the key.
        if (null != JTS)
            return JTS.ToString();
        // For an absent key, the key itself becomes the visible text, so a missing entry shows up
        // on screen as its raw key.
        return Key;
    }

#region 语言文本初始化
	/// <summary>
	/// Replaces the shared token without clearing any cache field. After a second Init, properties
	/// that were already read keep their old text. GetText and properties not yet read use the new
	/// token.
	/// </summary>
	public static void Init()
	{
        // The result of Get for the name "Language" becomes the token. If Get returns null, every
        // later GetText call and uncached property read throws NullReferenceException.
        language = Singleton<ConfigManager>.Instance.Get("Language");
    }
    #endregion

    #region 公共
    /// <summary>
    /// Backing caches for the properties below. Each starts null and is written only by its own
    /// getter. A getter treats null and empty alike as "not cached yet".
    /// </summary>
    static string _system;
    static string _day;
    static string _hour;
    static string _minute;
    static string _second;

    /// <summary>
    /// Because this property is named System, the simple name System inside Language binds to it.
    /// Code added to this class that needs the System namespace must therefore write
    /// global::System.
    /// </summary>
    public static string System
    {
        get
        {
            // The first read fetches and caches the text. An entry whose text is empty is fetched
            // again on every read, because an empty field never counts as cached.
            if (string.IsNullOrEmpty(_system))
            {
                // For a JSON string value, ToString yields the raw text without quotes. A number
                // such as 5 comes back as "5", and an object or array would come back as formatted
                // JSON.
                _system = language["System"].ToString();
            }
            return _system;
        }
    }

    /// <summary>
    /// Example: with "Day" mapped to "X", the first read stores "X" in _day, and every later read
    /// returns _day without touching the token.
    /// </summary>
    public static string Day
    {
        get
        {
            if (string.IsNullOrEmpty(_day))
            {
                // If the token has no "Day" property, the indexer yields null and ToString throws
                // NullReferenceException. By contrast, GetText("Day") would return "Day".
                _day = language["Day"].ToString();
            }
            return _day;
        }
    }

    /// <summary>
    /// Follows the same lazy pattern as Day. The key is a typed string, so renaming the property
    /// leaves the JSON key "Hour" unchanged.
    /// </summary>
    public static string Hour
    {
        get
        {
            if (string.IsNullOrEmpty(_hour))
            {
                // Writes the cache only after a non-null lookup. If ToString throws, _hour stays
                // null and the next read tries the lookup again.
                _hour = language["Hour"].ToString();
            }
            return _hour;
        }
    }

    /// <summary>
    /// Reading Minute has no effect on the Hour or Second caches. Each property fills only its own
    /// field.
    /// </summary>
    public static string Minute
    {
        get
        {
            if (string.IsNullOrEmpty(_minute))
            {
                _minute = language["Minute"].ToString();
            }
            return _minute;
        }
    }

    /// <summary>
    /// Yields the same text as GetText("Second") when the key exists with non-empty text. The
    /// differences are that this property caches the text and throws on a missing key.
    /// </summary>
    public static string Second
    {
        get
        {
            if (string.IsNullOrEmpty(_second))
            {
                _second = language["Second"].ToString();
            }
            return _second;
        }
    }
    #endregion

    #region 邮件
    /// <summary>
    /// Caches for the two mail texts. Like every field here, they are private and not reset by
    /// Init.
    /// </summary>
    static string _mailexpiretimeformat;
    static string _mailrecvtimeformat;
    /// <summary>
    /// Returns the text exactly as stored. This class performs no string formatting, so any
    /// substitution into the text is left to the caller.
    /// </summary>
    public static string MailExpireTimeFormat
    {
        get
        {
            // A JSON null stored under this key makes ToString return "", so every read repeats
            // the lookup and still returns "".
            if (string.IsNullOrEmpty(_mailexpiretimeformat))
            {
                _mailexpiretimeformat = language["MailExpireTimeFormat"].ToString();
            }
            return _mailexpiretimeformat;
        }
    }
    /// <summary>
    /// Its cache is independent of MailExpireTimeFormat, so reading one never fills the other.
    /// </summary>
    public static string MailRecvTimeFormat
    {
        get
        {
            if (string.IsNullOrEmpty(_mailrecvtimeformat))
            {
                _mailrecvtimeformat = language["MailRecvTimeFormat"].ToString();
            }
            return _mailrecvtimeformat;
        }
    }
    #endregion

    #region 规则
    /// <summary>
    /// The cache field name is the property name in lower case. The same pairing holds throughout
    /// the class and keeps each field next to the one getter that writes it.
    /// </summary>
    static string _canotmovetotargetpos;
    /// <summary>
    /// The key literal must match the JSON property name letter for letter, spelling included. The
    /// lookup is an ordinal, case-sensitive match.
    /// </summary>
    public static string CanotMoveToTargetPos
    {
        get
        {
            if (string.IsNullOrEmpty(_canotmovetotargetpos))
            {
                _canotmovetotargetpos = language["CanotMoveToTargetPos"].ToString();
            }
            return _canotmovetotargetpos;
        }
    }
    static string _fireskilltargetoutofrange;
    /// <summary>
    /// Returns the stored text unchanged on every read after the first, even if the token has since
    /// been replaced by Init.
    /// </summary>
    public static string FireSkillTargetOutOfRange
    {
        get
        {
            if (string.IsNullOrEmpty(_fireskilltargetoutofrange))
            {
                // When the token is a JSON object, this key's lookup misses for
                // "fireSkillTargetOutOfRange" because the match is case-sensitive. A miss throws
                // here rather than falling back.
                _fireskilltargetoutofrange = language["FireSkillTargetOutOfRange"].ToString();
            }
            return _fireskilltargetoutofrange;
        }
    }
    static string _fireskillneedatarget;
    /// <summary>
    /// Follows the same lazy pattern. A missing "FireSkillNeedATarget" entry surfaces only on the
    /// first read, not during Init.
    /// </summary>
    public static string FireSkillNeedATarget
    {
        get
        {
            if (string.IsNullOrEmpty(_fireskillneedatarget))
            {
                _fireskillneedatarget = language["FireSkillNeedATarget"].ToString();
            }
            return _fireskillneedatarget;
        }
    }
    static string _choosemovetotargetpos;
    /// <summary>
    /// Reads the key "ChooseMoveToTargetPos", which is a separate entry from "CanotMoveToTargetPos"
    /// above. The two texts are cached independently.
    /// </summary>
    public static string ChooseMoveToTargetPos
    {
        get
        {
            if (string.IsNullOrEmpty(_choosemovetotargetpos))
            {
                _choosemovetotargetpos = language["ChooseMoveToTargetPos"].ToString();
            }
            return _choosemovetotargetpos;
        }
    }
    static string _switchtofight;
    /// <summary>
    /// The first read triggers the only lookup for this key unless that text turns out empty.
    /// </summary>
    public static string SwitchToFight
    {
        get
        {
            if (string.IsNullOrEmpty(_switchtofight))
            {
                _switchtofight = language["SwitchToFight"].ToString();
            }
            return _switchtofight;
        }
    }
    static string _disengagefromfight;
    /// <summary>
    /// Follows the same pattern. Nothing in this class validates at load time that this key or any
    /// other exists.
    /// </summary>
    public static string DisengageFromFight
    {
        get
        {
            if (string.IsNullOrEmpty(_disengagefromfight))
            {
                _disengagefromfight = language["DisengageFromFight"].ToString();
            }
            return _disengagefromfight;
        }
    }
    static string _myroundhint;
    /// <summary>
    /// Returns the cached text once a non-empty value has been fetched. Before that, each read
    /// indexes the shared token.
    /// </summary>
    public static string MyRoundHint
    {
        get
        {
            if (string.IsNullOrEmpty(_myroundhint))
            {
                _myroundhint = language["MyRoundHint"].ToString();
            }
            return _myroundhint;
        }
    }
    static string _buylivinghint;
    /// <summary>
    /// The key literal is "BuyLivingHint". Changing the JSON key without changing this string makes
    /// the getter throw on first use.
    /// </summary>
    public static string BuyLivingHint
    {
        get
        {
            if (string.IsNullOrEmpty(_buylivinghint))
            {
                _buylivinghint = language["BuyLivingHint"].ToString();
            }
            return _buylivinghint;
        }
    }
    #endregion

    #region UI中的文本
    /// <summary>
    /// Caches for the UI texts that follow. Some of their getters build the key with nameof rather
    /// than a typed literal.
    /// </summary>
    static string _read;
    static string _unread;
    static string _buy;

    /// <summary>
    /// Uses nameof(Read), so the JSON key is whatever the property is called. Renaming the property
    /// through a refactor also changes the key it reads.
    /// </summary>
    public static string Read
    {
        get
        {
            if (string.IsNullOrEmpty(_read))
            {
                // nameof yields the plain identifier "Read", so the lookup is identical to
                // language["Read"].
                _read = language[nameof(Read)].ToString();
            }
            return _read;
        }
    }
    /// <summary>
    /// Its key also comes from nameof. A rename to, say, UnreadLabel would make the getter look for
    /// "UnreadLabel".
    /// </summary>
    public static string Unread
    {
        get
        {
            if (string.IsNullOrEmpty(_unread))
            {
                _unread = language[nameof(Unread)].ToString();
            }
            return _unread;
        }
    }
    /// <summary>
    /// Same nameof coupling as Read. The key and the property name must stay identical for the
    /// entry to be found.
    /// </summary>
    public static string Buy
	{
		get
		{
			// Brace placement differs from the getters above, but the logic is identical: an
			// empty-or-null check, one fetch, then return the cache.
			if (string.IsNullOrEmpty (_buy)){
				_buy = language[nameof (Buy)].ToString();
			}
			return _buy;
		}
	}
    static string _entermapcountdownstart;
    /// <summary>
    /// Uses a typed key. Renaming this property keeps reading "EnterMapCountdownStart".
    /// </summary>
    public static string EnterMapCountdownStart
	{
		get
		{
			if (string.IsNullOrEmpty (_entermapcountdownstart)){
				_entermapcountdownstart = language["EnterMapCountdownStart"].ToString();
			}
			return _entermapcountdownstart;
		}
	}
    static string _entermapremainsec;
    /// <summary>
    /// Example: if the entry is the JSON number 10 rather than a string, ToString gives "10", and
    /// that string is cached.
    /// </summary>
    public static string EnterMapRemainSec
	{
		get
		{
			if (string.IsNullOrEmpty (_entermapremainsec)){
				_entermapremainsec = language["EnterMapRemainSec"].ToString();
			}
			return _entermapremainsec;
		}
	}
    static string _entermapcountdownstop;
    /// <summary>
    /// Cached separately from the other two countdown texts, so each one makes its own first
    /// lookup.
    /// </summary>
    public static string EnterMapCountdownStop
	{
		get
		{
			if (string.IsNullOrEmpty (_entermapcountdownstop)){
				_entermapcountdownstop = language["EnterMapCountdownStop"].ToString();
			}
			return _entermapcountdownstop;
		}
	}
    static string _playdiceresult;
    /// <summary>
    /// Returns the stored text unchanged. Any values a caller wants shown with it must be combined
    /// outside this class.
    /// </summary>
    public static string PlayDiceResult
    {
        get
        {
            if (string.IsNullOrEmpty(_playdiceresult))
            {
                _playdiceresult = language["PlayDiceResult"].ToString();
            }
            return _playdiceresult;
        }
    }
    static string _exitapphint;
    /// <summary>
    /// Follows the same lazy pattern. The typed key means a property rename does not follow through
    /// to the JSON.
    /// </summary>
    public static string ExitAppHint
	{
		get
		{
			if (string.IsNullOrEmpty (_exitapphint)){
				_exitapphint = language["ExitAppHint"].ToString();
			}
			return _exitapphint;
		}
	}
    static string _all;
    /// <summary>
    /// nameof(All) makes the key "All". Because the getter reads whatever the property is called,
    /// the JSON key must change whenever the property is renamed.
    /// </summary>
    public static string All
    {
        get
        {
            if (string.IsNullOrEmpty(_all))
            {
                _all = language[nameof(All)].ToString();
            }
            return _all;
        }
    }
    static string _confirm;
	/// <summary>
	/// Reads key "Confirm" through nameof, so the property name and the JSON key are tied together.
	/// </summary>
	public static string Confirm
	{
		get
		{
			if (string.IsNullOrEmpty (_confirm)){
				_confirm = language[nameof (Confirm)].ToString();
			}
			return _confirm;
		}
	}

    static string _cancel;
	/// <summary>
	/// nameof key "Cancel". Example: with {"Cancel":"X"} the first read stores "X", and later reads
	/// return it without a lookup.
	/// </summary>
	public static string Cancel
	{
		get
		{
			if (string.IsNullOrEmpty (_cancel)){
				_cancel = language[nameof (Cancel)].ToString();
			}
			return _cancel;
		}
	}

    static string _success;
	/// <summary>
	/// Uses nameof, while the neighbouring Failure getter types its key. Both forms resolve to the
	/// same kind of exact-match lookup.
	/// </summary>
	public static string Success
	{
		get
		{
			if (string.IsNullOrEmpty (_success)){
				_success = language[nameof (Success)].ToString();
			}
			return _success;
		}
	}

    static string _failure;
	public static string Failure
	{
		get
		{
			if (string.IsNullOrEmpty (_failure)){
				// Typed key "Failure". Unlike the nameof getters, a rename of this property leaves
				// the lookup unchanged.
				_failure = language["Failure"].ToString();
			}
			return _failure;
		}
	}

    static string _win;
	/// <summary>
	/// nameof(Win) ties the key to the property name. A missing "Win" entry throws on first read.
	/// </summary>
	public static string Win
	{
		get
		{
			if (string.IsNullOrEmpty (_win)){
				_win = language[nameof(Win)].ToString();
			}
			return _win;
		}
	}

    static string _login;
	/// <summary>
	/// nameof(Login) gives "Login". This key shares nothing with the "LoginBlock" or "LoginAccount"
	/// entries below.
	/// </summary>
	public static string Login
	{
		get
		{
			if (string.IsNullOrEmpty (_login)){
				_login = language[nameof(Login)].ToString();
			}
			return _login;
		}
	}
    
    static string _register;
	/// <summary>
	/// Typed key "Register". Its cache is independent of the login texts.
	/// </summary>
	public static string Register
	{
		get
		{
			if (string.IsNullOrEmpty (_register)){
				_register = language["Register"].ToString();
			}
			return _register;
		}
	}

    static string _networkdisconnected;
	/// <summary>
	/// Follows the same pattern. Once a non-empty text is cached, later reads do not touch the
	/// token.
	/// </summary>
	public static string NetworkDisconnected
	{
		get
		{
			if (string.IsNullOrEmpty (_networkdisconnected)){
				_networkdisconnected = language["NetworkDisconnected"].ToString();
			}
			return _networkdisconnected;
		}
	}

    static string _smsauthcode;
	/// <summary>
	/// Key "SMSAuthCode" uses upper-case letters in the prefix, while SmsAuthCodeError below reads
	/// "SmsAuthCodeError". Each literal must match its own JSON key exactly because matching is
	/// case-sensitive.
	/// </summary>
	public static string SMSAuthCode
	{
		get
		{
			if (string.IsNullOrEmpty (_smsauthcode)){
				_smsauthcode = language["SMSAuthCode"].ToString();
			}
			return _smsauthcode;
		}
	}

    static string _smsauthcodesent;
	/// <summary>
	/// Key "SMSAuthCodeSent" shares the upper-case prefix with SMSAuthCode. A JSON key written
	/// "SmsAuthCodeSent" would not be found.
	/// </summary>
	public static string SMSAuthCodeSent
	{
		get
		{
			if (string.IsNullOrEmpty (_smsauthcodesent)){
				_smsauthcodesent = language["SMSAuthCodeSent"].ToString();
			}
			return _smsauthcodesent;
		}
	}

    static string _phonenumbercannotbenull;
	/// <summary>
	/// Follows the same lazy pattern. The text is read only when a caller first asks for it.
	/// </summary>
	public static string PhoneNumberCanNotBeNull
	{
		get
		{
			if (string.IsNullOrEmpty (_phonenumbercannotbenull)){
				_phonenumbercannotbenull = language["PhoneNumberCanNotBeNull"].ToString();
			}
			return _phonenumbercannotbenull;
		}
	}
    static string _passwordcannotbenull;
	/// <summary>
	/// Reads its own key. A blank entry is looked up again on every access until it becomes
	/// non-empty.
	/// </summary>
	public static string PasswordCanNotBeNull
	{
		get
		{
			if (string.IsNullOrEmpty (_passwordcannotbenull)){
				_passwordcannotbenull = language["PasswordCanNotBeNull"].ToString();
			}
			return _passwordcannotbenull;
		}
	}
    static string _inputpasswordisdifferent;
	/// <summary>
	/// Follows the same pattern. The cached text outlives any later Init call.
	/// </summary>
	public static string InputPasswordIsDifferent
	{
		get
		{
			if (string.IsNullOrEmpty (_inputpasswordisdifferent)){
				_inputpasswordisdifferent = language["InputPasswordIsDifferent"].ToString();
			}
			return _inputpasswordisdifferent;
		}
	}
    static string _accountexists;
	/// <summary>
	/// Key "AccountExists". On a miss the getter throws, and _accountexists stays null.
	/// </summary>
	public static string AccountExists
	{
		get
		{
			if (string.IsNullOrEmpty (_accountexists)){
				_accountexists = language["AccountExists"].ToString();
			}
			return _accountexists;
		}
	}
    static string _smsauthcodeerror;
	/// <summary>
	/// Looks up "SmsAuthCodeError" with mixed case, which differs from the "SMSAuthCode" prefix
	/// above. Both must be written as they are here.
	/// </summary>
	public static string SmsAuthCodeError
	{
		get
		{
			if (string.IsNullOrEmpty (_smsauthcodeerror)){
				_smsauthcodeerror = language["SmsAuthCodeError"].ToString();
			}
			return _smsauthcodeerror;
		}
	}
    static string _accountorpassworderror;
	/// <summary>
	/// Follows the same lazy pattern. Its result equals GetText("AccountOrPasswordError") whenever
	/// that entry holds non-empty text.
	/// </summary>
	public static string AccountOrPasswordError
	{
		get
		{
			if (string.IsNullOrEmpty (_accountorpassworderror)){
				_accountorpassworderror = language["AccountOrPasswordError"].ToString();
			}
			return _accountorpassworderror;
		}
	}
    static string _modifypasswordsuccess;
	/// <summary>
	/// Reads "ModifyPasswordSuccess" once and returns the cache afterwards.
	/// </summary>
	public static string ModifyPasswordSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_modifypasswordsuccess)){
				_modifypasswordsuccess = language["ModifyPasswordSuccess"].ToString();
			}
			return _modifypasswordsuccess;
		}
	}
    static string _bindphonenumbersuccess;
	/// <summary>
	/// Key "BindPhoneNumberSuccess". This is a separate entry from "ReBindPhoneNumberSuccess", even
	/// though the names overlap.
	/// </summary>
	public static string BindPhoneNumberSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_bindphonenumbersuccess)){
				_bindphonenumbersuccess = language["BindPhoneNumberSuccess"].ToString();
			}
			return _bindphonenumbersuccess;
		}
	}
    static string _rebindphonenumbersuccess;
	/// <summary>
	/// The key keeps the capital B in "ReBind". Because the match is ordinal,
	/// "RebindPhoneNumberSuccess" in the JSON would not match.
	/// </summary>
	public static string ReBindPhoneNumberSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_rebindphonenumbersuccess)){
				_rebindphonenumbersuccess = language["ReBindPhoneNumberSuccess"].ToString();
			}
			return _rebindphonenumbersuccess;
		}
	}

    static string _loginblock;
	/// <summary>
	/// Follows the same pattern. The cache field is written only here.
	/// </summary>
	public static string LoginBlock
	{
		get
		{
			if (string.IsNullOrEmpty (_loginblock)){
				_loginblock = language["LoginBlock"].ToString();
			}
			return _loginblock;
		}
	}
    
    static string _sendfrequentlymsg;
	/// <summary>
	/// Reads "SendFrequentlyMsg". A JSON null there gives "", and that result is re-fetched on
	/// every read.
	/// </summary>
	public static string SendFrequentlyMsg
	{
		get
		{
			if (string.IsNullOrEmpty (_sendfrequentlymsg)){
				_sendfrequentlymsg = language["SendFrequentlyMsg"].ToString();
			}
			return _sendfrequentlymsg;
		}
	}

    static string _mustselectmapname;
	/// <summary>
	/// Follows the same lazy pattern. The key literal is independent of the property name.
	/// </summary>
	public static string MustSelectMapName
	{
		get
		{
			if (string.IsNullOrEmpty (_mustselectmapname)){
				_mustselectmapname = language["MustSelectMapName"].ToString();
			}
			return _mustselectmapname;
		}
	}

    static string _mustselectgamemode;
	/// <summary>
	/// Key "MustSelectGameMode". This entry is separate from MustSelectMapName.
	/// </summary>
	public static string MustSelectGameMode
	{
		get
		{
			if (string.IsNullOrEmpty (_mustselectgamemode)){
				_mustselectgamemode = language["MustSelectGameMode"].ToString();
			}
			return _mustselectgamemode;
		}
	}

    static string _inputformaterror;
	/// <summary>
	/// Follows the same pattern. The first successful non-empty read is the only lookup.
	/// </summary>
	public static string InputFormatError
	{
		get
		{
			if (string.IsNullOrEmpty (_inputformaterror)){
				_inputformaterror = language["InputFormatError"].ToString();
			}
			return _inputformaterror;
		}
	}
	static string _needinputroomid;
	/// <summary>
	/// Uses nameof, so the key follows the property name "NeedInputRoomId", including the
	/// lower-case "d" in Id.
	/// </summary>
	public static string NeedInputRoomId
	{
		get
		{
			if (string.IsNullOrEmpty (_needinputroomid)){
				_needinputroomid = language[nameof(NeedInputRoomId)].ToString();
			}
			return _needinputroomid;
		}
	}

    static string _betickout;
	/// <summary>
	/// Typed key "BeTickOut". It must match the JSON spelling exactly.
	/// </summary>
	public static string BeTickOut
	{
		get
		{
			if (string.IsNullOrEmpty (_betickout)){
				_betickout = language["BeTickOut"].ToString();
			}
			return _betickout;
		}
	}

    static string _roommemberstate_empty;
	/// <summary>
	/// The underscore is part of the key "RoomMemberState_Empty". The three room-member states read
	/// three distinct entries.
	/// </summary>
	public static string RoomMemberState_Empty
	{
		get
		{
			if (string.IsNullOrEmpty (_roommemberstate_empty)){
				_roommemberstate_empty = language["RoomMemberState_Empty"].ToString();
			}
			return _roommemberstate_empty;
		}
	}
    static string _roommemberstate_notready;
	/// <summary>
	/// Key "RoomMemberState_NotReady". Its cache is independent of the Empty and Ready variants.
	/// </summary>
	public static string RoomMemberState_NotReady
	{
		get
		{
			if (string.IsNullOrEmpty (_roommemberstate_notready)){
				_roommemberstate_notready = language["RoomMemberState_NotReady"].ToString();
			}
			return _roommemberstate_notready;
		}
	}
    static string _roommemberstate_ready;
	/// <summary>
	/// Key "RoomMemberState_Ready". This is not the same entry as the nameof-based Ready property
	/// further down, which reads "Ready".
	/// </summary>
	public static string RoomMemberState_Ready
	{
		get
		{
			if (string.IsNullOrEmpty (_roommemberstate_ready)){
				_roommemberstate_ready = language["RoomMemberState_Ready"].ToString();
			}
			return _roommemberstate_ready;
		}
	}

    static string _playermodifyitshero;
	/// <summary>
	/// Follows the same lazy pattern. The text is returned unchanged.
	/// </summary>
	public static string PlayerModifyItsHero
	{
		get
		{
			if (string.IsNullOrEmpty (_playermodifyitshero)){
				_playermodifyitshero = language["PlayerModifyItsHero"].ToString();
			}
			return _playermodifyitshero;
		}
	}

    static string _inputnewnickname;
	/// <summary>
	/// Reads "InputNewNickname" on first use only.
	/// </summary>
	public static string InputNewNickname
	{
		get
		{
			if (string.IsNullOrEmpty (_inputnewnickname)){
				_inputnewnickname = language["InputNewNickname"].ToString();
			}
			return _inputnewnickname;
		}
	}

	static string _quitpvpfighthint;
	/// <summary>
	/// Key "QuitPVPFightHint" keeps "PVP" in capitals. The PVE and contest quit hints each read
	/// their own entries.
	/// </summary>
	public static string QuitPVPFightHint
	{
		get
		{
			if (string.IsNullOrEmpty (_quitpvpfighthint)){
				_quitpvpfighthint = language["QuitPVPFightHint"].ToString();
			}
			return _quitpvpfighthint;
		}
	}

    static string _quitpvefighthint;
	/// <summary>
	/// Key "QuitPVEFightHint". It is cached separately from the PVP text.
	/// </summary>
	public static string QuitPVEFightHint
	{
		get
		{
			if (string.IsNullOrEmpty (_quitpvefighthint)){
				_quitpvefighthint = language["QuitPVEFightHint"].ToString();
			}
			return _quitpvefighthint;
		}
	}

    static string _online;
	/// <summary>
	/// Follows the same pattern. Online and Offline use two independent keys and caches.
	/// </summary>
	public static string Online
	{
		get
		{
			if (string.IsNullOrEmpty (_online)){
				_online = language["Online"].ToString();
			}
			return _online;
		}
	}
    static string _offline;
	/// <summary>
	/// Reads "Offline". On a miss the getter throws, while GetText("Offline") would return
	/// "Offline".
	/// </summary>
	public static string Offline
	{
		get
		{
			if (string.IsNullOrEmpty (_offline)){
				_offline = language["Offline"].ToString();
			}
			return _offline;
		}
	}

    static string _expectaddfriendhint;
	/// <summary>
	/// Follows the same lazy pattern. The cached string lasts for the rest of the process.
	/// </summary>
	public static string ExpectAddFriendHint
	{
		get
		{
			if (string.IsNullOrEmpty (_expectaddfriendhint)){
				_expectaddfriendhint = language["ExpectAddFriendHint"].ToString();
			}
			return _expectaddfriendhint;
		}
	}

    static string _addfriendreqsent;
	/// <summary>
	/// Key "AddFriendReqSent". This entry is distinct from "RequestSent" further down.
	/// </summary>
	public static string AddFriendReqSent
	{
		get
		{
			if (string.IsNullOrEmpty (_addfriendreqsent)){
				_addfriendreqsent = language["AddFriendReqSent"].ToString();
			}
			return _addfriendreqsent;
		}
	}

    static string _accept;
	/// <summary>
	/// nameof(Accept) gives key "Accept". Renaming the property renames the key it reads.
	/// </summary>
	public static string Accept
	{
		get
		{
			if (string.IsNullOrEmpty (_accept)){
				_accept = language[nameof(Accept)].ToString();
			}
			return _accept;
		}
	}
    static string _reject;
	/// <summary>
	/// nameof(Reject) gives key "Reject". This is separate from the typed "RejectJoinRoom" entry
	/// below.
	/// </summary>
	public static string Reject
	{
		get
		{
			if (string.IsNullOrEmpty (_reject)){
				_reject = language[nameof(Reject)].ToString();
			}
			return _reject;
		}
	}

    static string _hasinvitedjoinroom;
	/// <summary>
	/// Follows the same pattern. Once cached, the text is not re-read.
	/// </summary>
	public static string HasInvitedJoinRoom
	{
		get
		{
			if (string.IsNullOrEmpty (_hasinvitedjoinroom)){
				_hasinvitedjoinroom = language["HasInvitedJoinRoom"].ToString();
			}
			return _hasinvitedjoinroom;
		}
	}

    static string _recvroominviterequest;
	/// <summary>
	/// Reads "RecvRoomInviteRequest" on first use.
	/// </summary>
	public static string RecvRoomInviteRequest
	{
		get
		{
			if (string.IsNullOrEmpty (_recvroominviterequest)){
				_recvroominviterequest = language["RecvRoomInviteRequest"].ToString();
			}
			return _recvroominviterequest;
		}
	}

    static string _teamisfull;
	/// <summary>
	/// Follows the same lazy pattern. The key is typed and case-sensitive.
	/// </summary>
	public static string TeamIsFull
	{
		get
		{
			if (string.IsNullOrEmpty (_teamisfull)){
				_teamisfull = language["TeamIsFull"].ToString();
			}
			return _teamisfull;
		}
	}

    static string _takeawardsuccess;
	/// <summary>
	/// Key "TakeAwardSuccess". It is cached apart from the nameof-based TakeAward.
	/// </summary>
	public static string TakeAwardSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_takeawardsuccess)){
				_takeawardsuccess = language["TakeAwardSuccess"].ToString();
			}
			return _takeawardsuccess;
		}
	}

    static string _takeaward;
	/// <summary>
	/// nameof(TakeAward) makes the key "TakeAward". The property name and the JSON key must move
	/// together.
	/// </summary>
	public static string TakeAward
	{
		get
		{
			if (string.IsNullOrEmpty (_takeaward)){
				_takeaward = language[nameof(TakeAward)].ToString();
			}
			return _takeaward;
		}
	}

    static string _awardbetaked;
	/// <summary>
	/// The key literal is exactly "AwardBeTaked". Only an identical JSON key is found.
	/// </summary>
	public static string AwardBeTaked
	{
		get
		{
			if (string.IsNullOrEmpty (_awardbetaked)){
				_awardbetaked = language["AwardBeTaked"].ToString();
			}
			return _awardbetaked;
		}
	}

    static string _missionnotexist;
	/// <summary>
	/// Follows the same pattern. A blank entry means a lookup on every read.
	/// </summary>
	public static string MissionNotExist
	{
		get
		{
			if (string.IsNullOrEmpty (_missionnotexist)){
				_missionnotexist = language["MissionNotExist"].ToString();
			}
			return _missionnotexist;
		}
	}

    static string _score;
	/// <summary>
	/// nameof(Score) gives "Score". This entry is distinct from "RankScoreHint" and
	/// "PVEScoreLabel".
	/// </summary>
	public static string Score
	{
		get
		{
			if (string.IsNullOrEmpty (_score)){
				_score = language[nameof(Score)].ToString();
			}
			return _score;
		}
	}

    static string _division;
	/// <summary>
	/// Typed key "Division". It stays "Division" even if the property is renamed.
	/// </summary>
	public static string Division
	{
		get
		{
			if (string.IsNullOrEmpty (_division)){
				_division = language["Division"].ToString();
			}
			return _division;
		}
	}

    static string _winnerhint;
	/// <summary>
	/// Follows the same lazy pattern. WinnerHint and LoserHint read separate entries.
	/// </summary>
	public static string WinnerHint
	{
		get
		{
			if (string.IsNullOrEmpty (_winnerhint)){
				_winnerhint = language["WinnerHint"].ToString();
			}
			return _winnerhint;
		}
	}

    static string _loserhint;
	/// <summary>
	/// Reads "LoserHint" once and returns the cache afterwards.
	/// </summary>
	public static string LoserHint
	{
		get
		{
			if (string.IsNullOrEmpty (_loserhint)){
				_loserhint = language["LoserHint"].ToString();
			}
			return _loserhint;
		}
	}
    
    static string _competitionhint;
	/// <summary>
	/// Follows the same pattern. The text is returned as stored.
	/// </summary>
	public static string CompetitionHint
	{
		get
		{
			if (string.IsNullOrEmpty (_competitionhint)){
				_competitionhint = language["CompetitionHint"].ToString();
			}
			return _competitionhint;
		}
	}

	static string _numberone;
	/// <summary>
	/// Key "NumberOne". This is a JSON key name, not a numeric value.
	/// </summary>
	public static string NumberOne
	{
		get
		{
			if (string.IsNullOrEmpty(_numberone))
			{
				_numberone = language["NumberOne"].ToString();
			}
			return _numberone;
		}
	}
    static string _starlevelexp;
	/// <summary>
	/// Follows the same lazy pattern. "StarLevelExp" and "Star" are separate entries.
	/// </summary>
	public static string StarLevelExp
	{
		get
		{
			if (string.IsNullOrEmpty (_starlevelexp)){
				_starlevelexp = language["StarLevelExp"].ToString();
			}
			return _starlevelexp;
		}
	}
    static string _star;
	/// <summary>
	/// Reads "Star". Its cache is not shared with StarLevelExp.
	/// </summary>
	public static string Star
	{
		get
		{
			if (string.IsNullOrEmpty (_star)){
				_star = language["Star"].ToString();
			}
			return _star;
		}
	}
    static string _inthedeveloping;
	/// <summary>
	/// Follows the same pattern, with a typed key.
	/// </summary>
	public static string InTheDeveloping
	{
		get
		{
			if (string.IsNullOrEmpty (_inthedeveloping)){
				_inthedeveloping = language["InTheDeveloping"].ToString();
			}
			return _inthedeveloping;
		}
	}
    static string _nofriend;
	/// <summary>
	/// Key "NoFriend". The similarly named "NoFriendReq" is a different entry.
	/// </summary>
	public static string NoFriend
	{
		get
		{
			if (string.IsNullOrEmpty (_nofriend)){
				_nofriend = language["NoFriend"].ToString();
			}
			return _nofriend;
		}
	}
    static string _nofriendreq;
	/// <summary>
	/// Reads "NoFriendReq". An ordinal lookup does not confuse it with "NoFriend".
	/// </summary>
	public static string NoFriendReq
	{
		get
		{
			if (string.IsNullOrEmpty (_nofriendreq)){
				_nofriendreq = language["NoFriendReq"].ToString();
			}
			return _nofriendreq;
		}
	}
    static string _yanmingshoukuai;
	/// <summary>
	/// The key literal matches the property name exactly. Like all the others, it is
	/// case-sensitive.
	/// </summary>
	public static string YanMingShouKuai
	{
		get
		{
			if (string.IsNullOrEmpty (_yanmingshoukuai)){
				_yanmingshoukuai = language["YanMingShouKuai"].ToString();
			}
			return _yanmingshoukuai;
		}
	}
    static string _lianxiaogaoshou;
	/// <summary>
	/// Follows the same lazy pattern, with its own cache field.
	/// </summary>
	public static string LianXiaoGaoShou
	{
		get
		{
			if (string.IsNullOrEmpty (_lianxiaogaoshou)){
				_lianxiaogaoshou = language["LianXiaoGaoShou"].ToString();
			}
			return _lianxiaogaoshou;
		}
	}
    static string _lingduiren;
	/// <summary>
	/// Follows the same pattern. The key must exist before first use or the getter throws.
	/// </summary>
	public static string LingDuiRen
	{
		get
		{
			if (string.IsNullOrEmpty (_lingduiren)){
				_lingduiren = language["LingDuiRen"].ToString();
			}
			return _lingduiren;
		}
	}

    static string _play;
	/// <summary>
	/// Key "Play". It is cached separately from "Pause".
	/// </summary>
	public static string Play
	{
		get
		{
			if (string.IsNullOrEmpty (_play)){
				_play = language["Play"].ToString();
			}
			return _play;
		}
	}
    static string _pause;
	/// <summary>
	/// Reads "Pause" on first use only.
	/// </summary>
	public static string Pause
	{
		get
		{
			if (string.IsNullOrEmpty (_pause)){
				_pause = language["Pause"].ToString();
			}
			return _pause;
		}
	}

    static string _fireskillonself;
	/// <summary>
	/// Follows the same lazy pattern. The two FireSkillOn texts read separate keys.
	/// </summary>
	public static string FireSkillOnSelf
	{
		get
		{
			if (string.IsNullOrEmpty (_fireskillonself)){
				_fireskillonself = language["FireSkillOnSelf"].ToString();
			}
			return _fireskillonself;
		}
	}
    static string _fireskillonothers;
	/// <summary>
	/// Key "FireSkillOnOthers". It is independent of FireSkillOnSelf.
	/// </summary>
	public static string FireSkillOnOthers
	{
		get
		{
			if (string.IsNullOrEmpty (_fireskillonothers)){
				_fireskillonothers = language["FireSkillOnOthers"].ToString();
			}
			return _fireskillonothers;
		}
	}

    static string _norankdata;
	/// <summary>
	/// Follows the same pattern. The text is returned unchanged.
	/// </summary>
	public static string NoRankData
	{
		get
		{
			if (string.IsNullOrEmpty (_norankdata)){
				_norankdata = language["NoRankData"].ToString();
			}
			return _norankdata;
		}
	}

    static string _chattypeworld;
	/// <summary>
	/// One of four chat-type labels. Each reads its own key and fills only its own cache.
	/// </summary>
	public static string ChatTypeWorld
	{
		get
		{
			if (string.IsNullOrEmpty (_chattypeworld)){
				_chattypeworld = language["ChatTypeWorld"].ToString();
			}
			return _chattypeworld;
		}
	}
    static string _chattyperoom;
	/// <summary>
	/// Key "ChatTypeRoom". It is cached apart from the other chat types.
	/// </summary>
	public static string ChatTypeRoom
	{
		get
		{
			if (string.IsNullOrEmpty (_chattyperoom)){
				_chattyperoom = language["ChatTypeRoom"].ToString();
			}
			return _chattyperoom;
		}
	}
    static string _chattypeprivate;
	/// <summary>
	/// Key "ChatTypePrivate". The same lazy pattern applies.
	/// </summary>
	public static string ChatTypePrivate
	{
		get
		{
			if (string.IsNullOrEmpty (_chattypeprivate)){
				_chattypeprivate = language["ChatTypePrivate"].ToString();
			}
			return _chattypeprivate;
		}
	}
    static string _chattypefamily;
	/// <summary>
	/// Key "ChatTypeFamily". On a miss the getter throws rather than falling back.
	/// </summary>
	public static string ChatTypeFamily
	{
		get
		{
			if (string.IsNullOrEmpty (_chattypefamily)){
				_chattypefamily = language["ChatTypeFamily"].ToString();
			}
			return _chattypefamily;
		}
	}

    static string _me;
	/// <summary>
	/// Reads "Me". A short key like this still has to be present in the token.
	/// </summary>
	public static string Me
	{
		get
		{
			if (string.IsNullOrEmpty (_me)){
				_me = language["Me"].ToString();
			}
			return _me;
		}
	}

    static string _battlereplaycompelete;
	/// <summary>
	/// The key literal is exactly "BattleReplayCompelete". The JSON key must be spelled identically
	/// for the lookup to succeed.
	/// </summary>
	public static string BattleReplayCompelete
	{
		get
		{
			if (string.IsNullOrEmpty (_battlereplaycompelete)){
				_battlereplaycompelete = language["BattleReplayCompelete"].ToString();
			}
			return _battlereplaycompelete;
		}
	}

    static string _notrealname;
	/// <summary>
	/// Follows the same lazy pattern. NotRealName and RealNameHint read different keys.
	/// </summary>
	public static string NotRealName
	{
		get
		{
			if (string.IsNullOrEmpty (_notrealname)){
				_notrealname = language["NotRealName"].ToString();
			}
			return _notrealname;
		}
	}
    static string _ranklevelhint;
	/// <summary>
	/// Reads "RankLevelHint" on first use.
	/// </summary>
	public static string RankLevelHint
	{
		get
		{
			if (string.IsNullOrEmpty (_ranklevelhint)){
				_ranklevelhint = language["RankLevelHint"].ToString();
			}
			return _ranklevelhint;
		}
	}
    static string _addfriend;
	/// <summary>
	/// nameof(AddFriend) makes the key "AddFriend". This differs from the typed
	/// "ExpectAddFriendHint" and "AddFriendReqSent" entries.
	/// </summary>
	public static string AddFriend
	{
		get
		{
			if (string.IsNullOrEmpty (_addfriend)){
				_addfriend = language[nameof(AddFriend)].ToString();
			}
			return _addfriend;
		}
	}
    static string _acceptfriend;
	/// <summary>
	/// nameof key "AcceptFriend". It has its own entry, separate from the plain "Accept".
	/// </summary>
	public static string AcceptFriend
	{
		get
		{
			if (string.IsNullOrEmpty (_acceptfriend)){
				_acceptfriend = language[nameof(AcceptFriend)].ToString();
			}
			return _acceptfriend;
		}
	}
    static string _deletefriend;
	/// <summary>
	/// nameof key "DeleteFriend". Renaming the property would change the key it looks for.
	/// </summary>
	public static string DeleteFriend
	{
		get
		{
			if (string.IsNullOrEmpty (_deletefriend)){
				_deletefriend = language[nameof(DeleteFriend)].ToString();
			}
			return _deletefriend;
		}
	}
    static string _deletefriendhint;
	/// <summary>
	/// Typed key "DeleteFriendHint". It is independent of the nameof-based DeleteFriend.
	/// </summary>
	public static string DeleteFriendHint
	{
		get
		{
			if (string.IsNullOrEmpty (_deletefriendhint)){
				_deletefriendhint = language["DeleteFriendHint"].ToString();
			}
			return _deletefriendhint;
		}
	}

    static string _modifynicknamehint;
	/// <summary>
	/// Follows the same lazy pattern. The two nickname texts are cached separately.
	/// </summary>
	public static string ModifyNicknameHint
	{
		get
		{
			if (string.IsNullOrEmpty (_modifynicknamehint)){
				_modifynicknamehint = language["ModifyNicknameHint"].ToString();
			}
			return _modifynicknamehint;
		}
	}

    static string _modifynicknamesuccess;
	/// <summary>
	/// Reads "ModifyNicknameSuccess" once.
	/// </summary>
	public static string ModifyNicknameSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_modifynicknamesuccess)){
				_modifynicknamesuccess = language["ModifyNicknameSuccess"].ToString();
			}
			return _modifynicknamesuccess;
		}
	}

    static string _gaming;
	/// <summary>
	/// Follows the same pattern, with key "Gaming".
	/// </summary>
	public static string Gaming
	{
		get
		{
			if (string.IsNullOrEmpty (_gaming)){
				_gaming = language["Gaming"].ToString();
			}
			return _gaming;
		}
	}
    static string _inroom;
	/// <summary>
	/// Key "InRoom". It is unrelated to the "GameModeRoom" and "ChatTypeRoom" entries.
	/// </summary>
	public static string InRoom
	{
		get
		{
			if (string.IsNullOrEmpty (_inroom)){
				_inroom = language["InRoom"].ToString();
			}
			return _inroom;
		}
	}
    static string _just;
	/// <summary>
	/// One of several relative-time labels: Just, AgoDay, OverDay and AgoHour. Each reads its own
	/// entry, and none is combined with another here.
	/// </summary>
	public static string Just
	{
		get
		{
			if (string.IsNullOrEmpty (_just)){
				_just = language["Just"].ToString();
			}
			return _just;
		}
	}
    static string _agoday;
	/// <summary>
	/// Key "AgoDay". This class does not insert a day count into the text.
	/// </summary>
	public static string AgoDay
	{
		get
		{
			if (string.IsNullOrEmpty (_agoday)){
				_agoday = language["AgoDay"].ToString();
			}
			return _agoday;
		}
	}
    static string _overday;
	/// <summary>
	/// Reads "OverDay" with the same lazy caching.
	/// </summary>
	public static string OverDay
	{
		get
		{
			if (string.IsNullOrEmpty (_overday)){
				_overday = language["OverDay"].ToString();
			}
			return _overday;
		}
	}
    static string _agohour;
	/// <summary>
	/// Key "AgoHour". It is cached independently of AgoDay.
	/// </summary>
	public static string AgoHour
	{
		get
		{
			if (string.IsNullOrEmpty (_agohour)){
				_agohour = language["AgoHour"].ToString();
			}
			return _agohour;
		}
	}

    static string _suggestusechonglieprops;
	/// <summary>
	/// The key literal matches the property name letter for letter.
	/// </summary>
	public static string SuggestUseChongLieProps
	{
		get
		{
			if (string.IsNullOrEmpty (_suggestusechonglieprops)){
				_suggestusechonglieprops = language["SuggestUseChongLieProps"].ToString();
			}
			return _suggestusechonglieprops;
		}
	}
    static string _suggestusezhandanprops;
	/// <summary>
	/// Follows the same lazy pattern as the entry above, with its own key.
	/// </summary>
	public static string SuggestUseZhanDanProps
	{
		get
		{
			if (string.IsNullOrEmpty (_suggestusezhandanprops)){
				_suggestusezhandanprops = language["SuggestUseZhanDanProps"].ToString();
			}
			return _suggestusezhandanprops;
		}
	}

    static string _memotoolong;
	/// <summary>
	/// Follows the same pattern. The text is returned as stored.
	/// </summary>
	public static string MemoTooLong
	{
		get
		{
			if (string.IsNullOrEmpty (_memotoolong)){
				_memotoolong = language["MemoTooLong"].ToString();
			}
			return _memotoolong;
		}
	}

    static string _useridcopysuccesss;
	/// <summary>
	/// The key ends in "Successs" with three s letters. The JSON key must match that exactly.
	/// </summary>
	public static string UserIdCopySuccesss
	{
		get
		{
			if (string.IsNullOrEmpty (_useridcopysuccesss)){
				_useridcopysuccesss = language["UserIdCopySuccesss"].ToString();
			}
			return _useridcopysuccesss;
		}
	}
    static string _shareurlcopysuccesss;
	/// <summary>
	/// Also uses a three-s "Successs" key. It is cached apart from UserIdCopySuccesss.
	/// </summary>
	public static string ShareUrlCopySuccesss
	{
		get
		{
			if (string.IsNullOrEmpty (_shareurlcopysuccesss)){
				_shareurlcopysuccesss = language["ShareUrlCopySuccesss"].ToString();
			}
			return _shareurlcopysuccesss;
		}
	}
    static string _thankyouforreport;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string ThankYouForReport
	{
		get
		{
			if (string.IsNullOrEmpty (_thankyouforreport)){
				_thankyouforreport = language["ThankYouForReport"].ToString();
			}
			return _thankyouforreport;
		}
	}
    static string _antiaddictiontime;
	/// <summary>
	/// The first of several anti-addiction texts, each backed by its own key and field.
	/// </summary>
	public static string AntiAddictionTime
	{
		get
		{
			if (string.IsNullOrEmpty (_antiaddictiontime)){
				_antiaddictiontime = language["AntiAddictionTime"].ToString();
			}
			return _antiaddictiontime;
		}
	}
    static string _inunderagecannotlogintimeranges;
    /// <summary>
    /// Its indentation style differs from the neighbours, but it follows the same lazy lookup of
    /// "InUnderageCannotLoginTimeRanges".
    /// </summary>
    public static string InUnderageCannotLoginTimeRanges
    {
        get
        {
            if (string.IsNullOrEmpty(_inunderagecannotlogintimeranges))
            {
                _inunderagecannotlogintimeranges = language["InUnderageCannotLoginTimeRanges"].ToString();
            }
            return _inunderagecannotlogintimeranges;
        }
    }
    static string _antiaddictionexpired;
	/// <summary>
	/// Key "AntiAddictionExpired". It is independent of the other anti-addiction entries.
	/// </summary>
	public static string AntiAddictionExpired
	{
		get
		{
			if (string.IsNullOrEmpty (_antiaddictionexpired)){
				_antiaddictionexpired = language["AntiAddictionExpired"].ToString();
			}
			return _antiaddictionexpired;
		}
	}
    static string _antiaddictionaheadtime;
	/// <summary>
	/// Reads "AntiAddictionAheadTime" on first use.
	/// </summary>
	public static string AntiAddictionAheadTime
	{
		get
		{
			if (string.IsNullOrEmpty (_antiaddictionaheadtime)){
				_antiaddictionaheadtime = language["AntiAddictionAheadTime"].ToString();
			}
			return _antiaddictionaheadtime;
		}
	}
    static string _combo;
	/// <summary>
	/// Key "Combo". This is a separate entry from "PlayerComboHint" further down.
	/// </summary>
	public static string Combo
	{
		get
		{
			if (string.IsNullOrEmpty (_combo)){
				_combo = language["Combo"].ToString();
			}
			return _combo;
		}
	}
    static string _changeroomschem;
	/// <summary>
	/// The key literal is exactly "ChangeRoomSchem". Only an identical JSON key matches.
	/// </summary>
	public static string ChangeRoomSchem
	{
		get
		{
			if (string.IsNullOrEmpty (_changeroomschem)){
				_changeroomschem = language["ChangeRoomSchem"].ToString();
			}
			return _changeroomschem;
		}
	}
    static string _cantmathdifferentsystem;
	/// <summary>
	/// The key literal is exactly "CantMathDifferentSystem". It must be copied as-is into the JSON.
	/// </summary>
	public static string CantMathDifferentSystem
	{
		get
		{
			if (string.IsNullOrEmpty (_cantmathdifferentsystem)){
				_cantmathdifferentsystem = language["CantMathDifferentSystem"].ToString();
			}
			return _cantmathdifferentsystem;
		}
	}
    static string _rejectjoinroom;
	/// <summary>
	/// Follows the same lazy pattern, with its own key "RejectJoinRoom".
	/// </summary>
	public static string RejectJoinRoom
	{
		get
		{
			if (string.IsNullOrEmpty (_rejectjoinroom)){
				_rejectjoinroom = language["RejectJoinRoom"].ToString();
			}
			return _rejectjoinroom;
		}
	}
    static string _rankscorehint;
	/// <summary>
	/// Key "RankScoreHint". RankScoreHint and RankDivisionHint each hold separate text.
	/// </summary>
	public static string RankScoreHint
	{
		get
		{
			if (string.IsNullOrEmpty (_rankscorehint)){
				_rankscorehint = language["RankScoreHint"].ToString();
			}
			return _rankscorehint;
		}
	}
    static string _rankdivisionhint;
	/// <summary>
	/// Reads "RankDivisionHint" once.
	/// </summary>
	public static string RankDivisionHint
	{
		get
		{
			if (string.IsNullOrEmpty (_rankdivisionhint)){
				_rankdivisionhint = language["RankDivisionHint"].ToString();
			}
			return _rankdivisionhint;
		}
	}
    static string _currentping;
	/// <summary>
	/// Follows the same pattern. Only the label text comes from here.
	/// </summary>
	public static string CurrentPing
	{
		get
		{
			if (string.IsNullOrEmpty (_currentping)){
				_currentping = language["CurrentPing"].ToString();
			}
			return _currentping;
		}
	}
    static string _nochatmsg;
	/// <summary>
	/// Follows the same lazy pattern, with key "NoChatMsg".
	/// </summary>
	public static string NoChatMsg
	{
		get
		{
			if (string.IsNullOrEmpty (_nochatmsg)){
				_nochatmsg = language["NoChatMsg"].ToString();
			}
			return _nochatmsg;
		}
	}
    static string _levelnotunlock;
	/// <summary>
	/// Reads "LevelNotUnlock" on first use.
	/// </summary>
	public static string LevelNotUnlock
	{
		get
		{
			if (string.IsNullOrEmpty (_levelnotunlock)){
				_levelnotunlock = language["LevelNotUnlock"].ToString();
			}
			return _levelnotunlock;
		}
	}
    static string _buypowersucess;
	/// <summary>
	/// The key literal is "BuyPowerSucess" with one c doubled and one s doubled. It must match the
	/// JSON exactly.
	/// </summary>
	public static string BuyPowerSucess
	{
		get
		{
			if (string.IsNullOrEmpty (_buypowersucess)){
				_buypowersucess = language["BuyPowerSucess"].ToString();
			}
			return _buypowersucess;
		}
	}
    static string _missionstatefinished;
	/// <summary>
	/// The first of four mission-state labels. They are four separate keys with no shared cache.
	/// </summary>
	public static string MissionStateFinished
	{
		get
		{
			if (string.IsNullOrEmpty (_missionstatefinished)){
				_missionstatefinished = language["MissionStateFinished"].ToString();
			}
			return _missionstatefinished;
		}
	}
    static string _missionstatelocked;
	/// <summary>
	/// Key "MissionStateLocked". It follows the same lazy pattern.
	/// </summary>
	public static string MissionStateLocked
	{
		get
		{
			if (string.IsNullOrEmpty (_missionstatelocked)){
				_missionstatelocked = language["MissionStateLocked"].ToString();
			}
			return _missionstatelocked;
		}
	}
    static string _missionstatetaken;
	/// <summary>
	/// Key "MissionStateTaken". It is cached independently.
	/// </summary>
	public static string MissionStateTaken
	{
		get
		{
			if (string.IsNullOrEmpty (_missionstatetaken)){
				_missionstatetaken = language["MissionStateTaken"].ToString();
			}
			return _missionstatetaken;
		}
	}
    static string _missionstateunlocked;
	/// <summary>
	/// Key "MissionStateUnlocked". This is not the same entry as "Unlocked" in the box section.
	/// </summary>
	public static string MissionStateUnlocked
	{
		get
		{
			if (string.IsNullOrEmpty (_missionstateunlocked)){
				_missionstateunlocked = language["MissionStateUnlocked"].ToString();
			}
			return _missionstateunlocked;
		}
	}
    static string _awardpreview;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string AwardPreview
	{
		get
		{
			if (string.IsNullOrEmpty (_awardpreview)){
				_awardpreview = language["AwardPreview"].ToString();
			}
			return _awardpreview;
		}
	}
    static string _getaward;
	/// <summary>
	/// Key "GetAward". It is distinct from the nameof-based Get, which reads "Get".
	/// </summary>
	public static string GetAward
	{
		get
		{
			if (string.IsNullOrEmpty (_getaward)){
				_getaward = language["GetAward"].ToString();
			}
			return _getaward;
		}
	}
    static string _pvescorelabel;
	/// <summary>
	/// Key "PVEScoreLabel". This is a separate entry from "Score".
	/// </summary>
	public static string PVEScoreLabel
	{
		get
		{
			if (string.IsNullOrEmpty (_pvescorelabel)){
				_pvescorelabel = language["PVEScoreLabel"].ToString();
			}
			return _pvescorelabel;
		}
	}
    static string _pvelevellable;
	/// <summary>
	/// The key literal ends in "Lable", unlike the "Label" in PVEScoreLabel above. Each must be
	/// written as it appears.
	/// </summary>
	public static string PVELevelLable
	{
		get
		{
			if (string.IsNullOrEmpty (_pvelevellable)){
				_pvelevellable = language["PVELevelLable"].ToString();
			}
			return _pvelevellable;
		}
	}
    static string _passallpvelevels;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string PassAllPVELevels
	{
		get
		{
			if (string.IsNullOrEmpty (_passallpvelevels)){
				_passallpvelevels = language["PassAllPVELevels"].ToString();
			}
			return _passallpvelevels;
		}
	}
    static string _getachievway;
	/// <summary>
	/// Reads "GetAchievWay" as spelled.
	/// </summary>
	public static string GetAchievWay
	{
		get
		{
			if (string.IsNullOrEmpty (_getachievway)){
				_getachievway = language["GetAchievWay"].ToString();
			}
			return _getachievway;
		}
	}
    static string _usebagitemsucess;
	/// <summary>
	/// The key literal "UseBagItemSucess" must match the JSON spelling exactly.
	/// </summary>
	public static string UseBagItemSucess
	{
		get
		{
			if (string.IsNullOrEmpty (_usebagitemsucess)){
				_usebagitemsucess = language["UseBagItemSucess"].ToString();
			}
			return _usebagitemsucess;
		}
	}
    static string _cardnextlevelpreview;
	/// <summary>
	/// Follows the same pattern, with key "CardNextLevelPreview".
	/// </summary>
	public static string CardNextLevelPreview
	{
		get
		{
			if (string.IsNullOrEmpty (_cardnextlevelpreview)){
				_cardnextlevelpreview = language["CardNextLevelPreview"].ToString();
			}
			return _cardnextlevelpreview;
		}
	}
    static string _use;
	/// <summary>
	/// Typed key "Use". Renaming the property would not change the key it reads.
	/// </summary>
	public static string Use
	{
		get
		{
			if (string.IsNullOrEmpty (_use)){
				_use = language["Use"].ToString();
			}
			return _use;
		}
	}
    static string _takeoff;
	/// <summary>
	/// nameof(TakeOff) gives "TakeOff". This entry is separate from the "TakeAward" texts.
	/// </summary>
	public static string TakeOff
	{
		get
		{
			if (string.IsNullOrEmpty (_takeoff)){
				_takeoff = language[nameof(TakeOff)].ToString();
			}
			return _takeoff;
		}
	}
    static string _get;
	/// <summary>
	/// nameof(Get) gives "Get". Renaming the property would also change the looked-up key.
	/// </summary>
	public static string Get
	{
		get
		{
			if (string.IsNullOrEmpty (_get)){
				_get = language[nameof(Get)].ToString();
			}
			return _get;
		}
	}
    static string _compose;
	/// <summary>
	/// nameof key "Compose". It follows the same lazy caching.
	/// </summary>
	public static string Compose
	{
		get
		{
			if (string.IsNullOrEmpty (_compose)){
				_compose = language[nameof(Compose)].ToString();
			}
			return _compose;
		}
	}
    static string _upgrade;
	/// <summary>
	/// nameof key "Upgrade". A missing entry throws on first read.
	/// </summary>
	public static string Upgrade
	{
		get
		{
			if (string.IsNullOrEmpty (_upgrade)){
				_upgrade = language[nameof(Upgrade)].ToString();
			}
			return _upgrade;
		}
	}

    static string _emptycarrycardhint;
	/// <summary>
	/// Follows the same lazy pattern. The two carry-card hints read separate keys.
	/// </summary>
	public static string EmptyCarryCardHint
	{
		get
		{
			if (string.IsNullOrEmpty (_emptycarrycardhint)){
				_emptycarrycardhint = language["EmptyCarryCardHint"].ToString();
			}
			return _emptycarrycardhint;
		}
	}
    static string _unlockcarrycardhint;
	/// <summary>
	/// Reads "UnlockCarryCardHint". It is cached independently of EmptyCarryCardHint.
	/// </summary>
	public static string UnlockCarryCardHint
	{
		get
		{
			if (string.IsNullOrEmpty (_unlockcarrycardhint)){
				_unlockcarrycardhint = language["UnlockCarryCardHint"].ToString();
			}
			return _unlockcarrycardhint;
		}
	}

    static string _viplevelhint;
	/// <summary>
	/// Key "VipLevelHint" with mixed case. It differs from "VIPLevel" further down and must match
	/// as written.
	/// </summary>
	public static string VipLevelHint
	{
		get
		{
			if (string.IsNullOrEmpty (_viplevelhint)){
				_viplevelhint = language["VipLevelHint"].ToString();
			}
			return _viplevelhint;
		}
	}

    static string _level;
	/// <summary>
	/// Key "Level". It is distinct from the many keys that merely contain "Level".
	/// </summary>
	public static string Level
	{
		get
		{
			if (string.IsNullOrEmpty (_level))
            {
				_level = language["Level"].ToString();
			}
			return _level;
		}
	}

    static string _incollection;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string InCollection
	{
		get
		{
			if (string.IsNullOrEmpty (_incollection))
            {
				_incollection = language["InCollection"].ToString();
			}
			return _incollection;
		}
	}

    static string _scoreunlock;
	/// <summary>
	/// Key "ScoreUnlock". It is cached separately from DivUnlock.
	/// </summary>
	public static string ScoreUnlock
	{
		get
		{
			if (string.IsNullOrEmpty (_scoreunlock))
            {
				_scoreunlock = language["ScoreUnlock"].ToString();
			}
			return _scoreunlock;
		}
	}

    static string _divunlock;
	/// <summary>
	/// Reads "DivUnlock" once.
	/// </summary>
	public static string DivUnlock
	{
		get
		{
			if (string.IsNullOrEmpty (_divunlock))
            {
				_divunlock = language["DivUnlock"].ToString();
			}
			return _divunlock;
		}
	}
    static string _diamond;
	/// <summary>
	/// The first of five currency-name entries. Each has its own key and cache.
	/// </summary>
	public static string Diamond
	{
		get
		{
			if (string.IsNullOrEmpty (_diamond))
            {
				_diamond = language["Diamond"].ToString();
			}
			return _diamond;
		}
	}
    static string _pointcurrency;
	/// <summary>
	/// Key "PointCurrency". It is not the same entry as the plain "Point" further down.
	/// </summary>
	public static string PointCurrency
	{
		get
		{
			if (string.IsNullOrEmpty (_pointcurrency))
            {
				_pointcurrency = language["PointCurrency"].ToString();
			}
			return _pointcurrency;
		}
	}
    static string _coin;
	/// <summary>
	/// Key "Coin". It is separate from "ContestCoin".
	/// </summary>
	public static string Coin
	{
		get
		{
			if (string.IsNullOrEmpty (_coin))
            {
				_coin = language["Coin"].ToString();
			}
			return _coin;
		}
	}
    static string _money;
	/// <summary>
	/// Key "Money". It follows the same lazy caching.
	/// </summary>
	public static string Money
	{
		get
		{
			if (string.IsNullOrEmpty (_money))
            {
				_money = language["Money"].ToString();
			}
			return _money;
		}
	}
    static string _contestcoin;
	/// <summary>
	/// Key "ContestCoin". It is independent of the plain "Coin".
	/// </summary>
	public static string ContestCoin
	{
		get
		{
			if (string.IsNullOrEmpty (_contestcoin))
            {
				_contestcoin = language["ContestCoin"].ToString();
			}
			return _contestcoin;
		}
	}
    static string _slotcosthint;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string SlotCostHint
	{
		get
		{
			if (string.IsNullOrEmpty (_slotcosthint)){
				_slotcosthint = language["SlotCostHint"].ToString();
			}
			return _slotcosthint;
		}
	}
    static string _buycurrencyhint;
	/// <summary>
	/// Reads "BuyCurrencyHint" on first use.
	/// </summary>
	public static string BuyCurrencyHint
	{
		get
		{
			if (string.IsNullOrEmpty (_buycurrencyhint)){
				_buycurrencyhint = language["BuyCurrencyHint"].ToString();
			}
			return _buycurrencyhint;
		}
	}
    static string _bufferhint;
	/// <summary>
	/// Follows the same pattern, with key "BufferHint".
	/// </summary>
	public static string BufferHint
	{
		get
		{
			if (string.IsNullOrEmpty (_bufferhint))
            {
				_bufferhint = language["BufferHint"].ToString();
			}
			return _bufferhint;
		}
	}

    static string _buygoodhint;
	/// <summary>
	/// Key "BuyGoodHint". It is cached apart from the nameof-based Buy.
	/// </summary>
	public static string BuyGoodHint
	{
		get
		{
			if (string.IsNullOrEmpty (_buygoodhint))
            {
				_buygoodhint = language["BuyGoodHint"].ToString();
			}
			return _buygoodhint;
		}
	}
    static string _start;
	/// <summary>
	/// nameof(Start) gives "Start". Renaming the property changes the key.
	/// </summary>
	public static string Start
	{
		get
		{
			if (string.IsNullOrEmpty (_start))
            {
				_start = language[nameof (Start)].ToString();
			}
			return _start;
		}
	}
    static string _startmatch;
    /// <summary>
    /// Typed key "StartMatch". It is a separate entry from "Start".
    /// </summary>
    public static string StartMatch
	{
		get
		{
			if (string.IsNullOrEmpty (_startmatch))
            {
				_startmatch = language["StartMatch"].ToString();
			}
			return _startmatch;
		}
	}
    static string _ready;
	/// <summary>
	/// nameof(Ready) gives "Ready". This differs from the "RoomMemberState_Ready" entry.
	/// </summary>
	public static string Ready
	{
		get
		{
			if (string.IsNullOrEmpty (_ready))
            {
				_ready = language[nameof(Ready)].ToString();
			}
			return _ready;
		}
	}
    static string _spenttime;
	/// <summary>
	/// Key "SpentTime". It is a separate entry from "SettleSpentTimeFormat".
	/// </summary>
	public static string SpentTime
	{
		get
		{
			if (string.IsNullOrEmpty (_spenttime))
            {
				_spenttime = language["SpentTime"].ToString();
			}
			return _spenttime;
		}
	}
    static string _settlespenttimeformat;
	/// <summary>
	/// The text is returned as stored. No formatting or time substitution happens in this class.
	/// </summary>
	public static string SettleSpentTimeFormat
	{
		get
		{
			if (string.IsNullOrEmpty (_settlespenttimeformat))
            {
				_settlespenttimeformat = language["SettleSpentTimeFormat"].ToString();
			}
			return _settlespenttimeformat;
		}
	}

    static string _battling;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string Battling
	{
		get
		{
			if (string.IsNullOrEmpty (_battling))
            {
				_battling = language["Battling"].ToString();
			}
			return _battling;
		}
	}
    static string _uncompleted;
	/// <summary>
	/// Reads "Uncompleted" once.
	/// </summary>
	public static string Uncompleted
	{
		get
		{
			if (string.IsNullOrEmpty (_uncompleted))
            {
				_uncompleted = language["Uncompleted"].ToString();
			}
			return _uncompleted;
		}
	}
    static string _confirmdelete;
	/// <summary>
	/// Key "ConfirmDelete". It is separate from the nameof-based Confirm.
	/// </summary>
	public static string ConfirmDelete
	{
		get
		{
			if (string.IsNullOrEmpty (_confirmdelete))
            {
				_confirmdelete = language["ConfirmDelete"].ToString();
			}
			return _confirmdelete;
		}
	}

    static string _randommap;
    /// <summary>
    /// Follows the same pattern, with key "RandomMap".
    /// </summary>
    public static string RandomMap
    {
        get
        {
            if (string.IsNullOrEmpty(_randommap))
            {
                _randommap = language["RandomMap"].ToString();
            }
            return _randommap;
        }
    }

	static string _nomoreofflinemessage;
	/// <summary>
	/// Reads "NoMoreOfflineMessage" on first use.
	/// </summary>
	public static string NoMoreOfflineMessage
	{
		get
		{
			if (string.IsNullOrEmpty(_nomoreofflinemessage))
			{
				_nomoreofflinemessage = language["NoMoreOfflineMessage"].ToString();
			}
			return _nomoreofflinemessage;
		}
	}
    #endregion

    #region 观战
    static string _wanttospectate;
    /// <summary>
    /// Follows the same lazy pattern, with key "WantToSpectate".
    /// </summary>
    public static string WantToSpectate
    {
        get
        {
            if (string.IsNullOrEmpty(_wanttospectate))
            {
                _wanttospectate = language["WantToSpectate"].ToString();
            }
            return _wanttospectate;
        }
    }
    static string _escaped;
    /// <summary>
    /// Key "Escaped". It is cached independently.
    /// </summary>
    public static string Escaped
    {
        get
        {
            if (string.IsNullOrEmpty(_escaped))
            {
                _escaped = language["Escaped"].ToString();
            }
            return _escaped;
        }
    }
    #endregion

    #region 冲烈进度界面
    static string _systemchongliehint;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string SystemChongLieHint
    {
        get
        {
            if (string.IsNullOrEmpty(_systemchongliehint))
            {
                _systemchongliehint = language["SystemChongLieHint"].ToString();
            }
            return _systemchongliehint;
        }
    }
    static string _jinshoucountdown;
    /// <summary>
    /// Reads "JinShouCountdown" as spelled, with case-sensitive matching.
    /// </summary>
    public static string JinShouCountdown
    {
        get
        {
            if (string.IsNullOrEmpty(_jinshoucountdown))
            {
                _jinshoucountdown = language["JinShouCountdown"].ToString();
            }
            return _jinshoucountdown;
        }
    }
    #endregion

    #region 宝箱界面
    static string _droppedboxhint;
    /// <summary>
    /// Follows the same pattern, with key "DroppedBoxHint".
    /// </summary>
    public static string DroppedBoxHint
    {
        get
        {
            if (string.IsNullOrEmpty(_droppedboxhint))
            {
                _droppedboxhint = language["DroppedBoxHint"].ToString();
            }
            return _droppedboxhint;
        }
    }
    static string _unlock;
    /// <summary>
    /// Key "Unlock". The related "Unlocking", "Unlocked" and "StartUnlock" are three further
    /// separate entries.
    /// </summary>
    public static string Unlock
    {
        get
        {
            if (string.IsNullOrEmpty(_unlock))
            {
                _unlock = language["Unlock"].ToString();
            }
            return _unlock;
        }
    }
    static string _unlocking;
    /// <summary>
    /// Key "Unlocking". This must not be confused with "Unlock" or "Unlocked".
    /// </summary>
    public static string Unlocking
    {
        get
        {
            if (string.IsNullOrEmpty(_unlocking))
            {
                _unlocking = language["Unlocking"].ToString();
            }
            return _unlocking;
        }
    }
    static string _opennow;
    /// <summary>
    /// Follows the same lazy pattern, with key "OpenNow".
    /// </summary>
    public static string OpenNow
    {
        get
        {
            if (string.IsNullOrEmpty(_opennow))
            {
                _opennow = language["OpenNow"].ToString();
            }
            return _opennow;
        }
    }
    static string _unlocked;
    /// <summary>
    /// Key "Unlocked". It is distinct from "MissionStateUnlocked".
    /// </summary>
    public static string Unlocked
    {
        get
        {
            if (string.IsNullOrEmpty(_unlocked))
            {
                _unlocked = language["Unlocked"].ToString();
            }
            return _unlocked;
        }
    }
    static string _startunlock;
    /// <summary>
    /// Key "StartUnlock". It is cached apart from "Unlock".
    /// </summary>
    public static string StartUnlock
    {
        get
        {
            if (string.IsNullOrEmpty(_startunlock))
            {
                _startunlock = language["StartUnlock"].ToString();
            }
            return _startunlock;
        }
    }
    #endregion

    #region 点赞
    static string _like;
    /// <summary>
    /// Key "Like". The second region with the same label further down holds "LikeSuccess" and
    /// others. Region labels have no effect on lookup.
    /// </summary>
    public static string Like
    {
        get
        {
            if (string.IsNullOrEmpty(_like))
            {
                _like = language["Like"].ToString();
            }
            return _like;
        }
    }

    static string _likeself;
    /// <summary>
    /// Follows the same lazy pattern, with key "LikeSelf".
    /// </summary>
    public static string LikeSelf
    {
        get
        {
            if (string.IsNullOrEmpty(_likeself))
            {
                _likeself = language["LikeSelf"].ToString();
            }
            return _likeself;
        }
    }
    #endregion

    #region 申诉
    static string _complainsucess;
    /// <summary>
    /// The key literal is "ComplainSucess". It must match the JSON exactly.
    /// </summary>
    public static string ComplainSucess
    {
        get
        {
            if (string.IsNullOrEmpty(_complainsucess))
            {
                _complainsucess = language["ComplainSucess"].ToString();
            }
            return _complainsucess;
        }
    }
    static string _downladfilefail;
    /// <summary>
    /// The key literal is "DownladFileFail". Only that exact spelling is found.
    /// </summary>
    public static string DownladFileFail
    {
        get
        {
            if (string.IsNullOrEmpty(_downladfilefail))
            {
                _downladfilefail = language["DownladFileFail"].ToString();
            }
            return _downladfilefail;
        }
    }
    static string _toomuchphoto;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string TooMuchPhoto
    {
        get
        {
            if (string.IsNullOrEmpty(_toomuchphoto))
            {
                _toomuchphoto = language["TooMuchPhoto"].ToString();
            }
            return _toomuchphoto;
        }
    }
    static string _filetoobig;
    /// <summary>
    /// Key "FileTooBig". It is cached independently.
    /// </summary>
    public static string FileTooBig
    {
        get
        {
            if (string.IsNullOrEmpty(_filetoobig))
            {
                _filetoobig = language["FileTooBig"].ToString();
            }
            return _filetoobig;
        }
    }
    #endregion

    #region 商店
    static string _dayactivepoint;
    /// <summary>
    /// Key "DayActivePoint". DayActivePoint and WeekActivePoint are separate entries.
    /// </summary>
    public static string DayActivePoint
    {
        get
        {
            if (string.IsNullOrEmpty(_dayactivepoint))
            {
                _dayactivepoint = language["DayActivePoint"].ToString();
            }
            return _dayactivepoint;
        }
    }
    static string _weekactivepoint;
    /// <summary>
    /// Reads "WeekActivePoint" once.
    /// </summary>
    public static string WeekActivePoint
    {
        get
        {
            if (string.IsNullOrEmpty(_weekactivepoint))
            {
                _weekactivepoint = language["WeekActivePoint"].ToString();
            }
            return _weekactivepoint;
        }
    }
    static string _shoprefresh;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ShopRefresh
    {
        get
        {
            if (string.IsNullOrEmpty(_shoprefresh))
            {
                _shoprefresh = language["ShopRefresh"].ToString();
            }
            return _shoprefresh;
        }
    }
    static string _free;
    /// <summary>
    /// Key "Free". It follows the same lazy pattern.
    /// </summary>
    public static string Free
    {
        get
        {
            if (string.IsNullOrEmpty(_free))
            {
                _free = language["Free"].ToString();
            }
            return _free;
        }
    }
    static string _confirmrefreshshop;
    /// <summary>
    /// Key "ConfirmRefreshShop". It is separate from "ShopRefresh".
    /// </summary>
    public static string ConfirmRefreshShop
    {
        get
        {
            if (string.IsNullOrEmpty(_confirmrefreshshop))
            {
                _confirmrefreshshop = language["ConfirmRefreshShop"].ToString();
            }
            return _confirmrefreshshop;
        }
    }
    #endregion

    #region PVE关卡
    static string _pvecoinnotenoughhint;
    /// <summary>
    /// Follows the same pattern, with key "PVECoinNotEnoughHint".
    /// </summary>
    public static string PVECoinNotEnoughHint
    {
        get
        {
            if (string.IsNullOrEmpty(_pvecoinnotenoughhint))
            {
                _pvecoinnotenoughhint = language["PVECoinNotEnoughHint"].ToString();
            }
            return _pvecoinnotenoughhint;
        }
    }
    #endregion

    #region 防沉迷
    static string _antiaddictionremainingtime;
    /// <summary>
    /// Follows the same lazy pattern, with key "AntiAddictionRemainingTime".
    /// </summary>
    public static string AntiAddictionRemainingTime
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionremainingtime))
            {
                _antiaddictionremainingtime = language["AntiAddictionRemainingTime"].ToString();
            }
            return _antiaddictionremainingtime;
        }
    }
    static string _hinttitle;
    /// <summary>
    /// Key "HintTitle". It is cached independently.
    /// </summary>
    public static string HintTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_hinttitle))
            {
                _hinttitle = language["HintTitle"].ToString();
            }
            return _hinttitle;
        }
    }
    static string _realnamehint;
    /// <summary>
    /// Key "RealNameHint". It is separate from "NotRealName".
    /// </summary>
    public static string RealNameHint
    {
        get
        {
            if (string.IsNullOrEmpty(_realnamehint))
            {
                _realnamehint = language["RealNameHint"].ToString();
            }
            return _realnamehint;
        }
    }
    static string _antiaddictionchargeagelessthan8;
    /// <summary>
    /// The digit 8 is part of the key text "AntiAddictionChargeAgeLessThan8". This class compares
    /// no ages.
    /// </summary>
    public static string AntiAddictionChargeAgeLessThan8
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionchargeagelessthan8))
            {
                _antiaddictionchargeagelessthan8 = language["AntiAddictionChargeAgeLessThan8"].ToString();
            }
            return _antiaddictionchargeagelessthan8;
        }
    }
    static string _antiaddictionchargeagebetween8and16;
    /// <summary>
    /// Reads "AntiAddictionChargeAgeBetween8And16". It is distinct from the "AccCharge" variant
    /// below.
    /// </summary>
    public static string AntiAddictionChargeAgeBetween8And16
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionchargeagebetween8and16))
            {
                _antiaddictionchargeagebetween8and16 = language["AntiAddictionChargeAgeBetween8And16"].ToString();
            }
            return _antiaddictionchargeagebetween8and16;
        }
    }
    static string _antiaddictionaccchargeagebetween8and16;
    /// <summary>
    /// The "Acc" in the key makes this a different entry from AntiAddictionChargeAgeBetween8And16.
    /// </summary>
    public static string AntiAddictionAccChargeAgeBetween8And16
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionaccchargeagebetween8and16))
            {
                _antiaddictionaccchargeagebetween8and16 = language["AntiAddictionAccChargeAgeBetween8And16"].ToString();
            }
            return _antiaddictionaccchargeagebetween8and16;
        }
    }
    static string _antiaddictionchargeagegreaterthan16;
    /// <summary>
    /// Follows the same lazy pattern, with key "AntiAddictionChargeAgeGreaterThan16".
    /// </summary>
    public static string AntiAddictionChargeAgeGreaterThan16
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionchargeagegreaterthan16))
            {
                _antiaddictionchargeagegreaterthan16 = language["AntiAddictionChargeAgeGreaterThan16"].ToString();
            }
            return _antiaddictionchargeagegreaterthan16;
        }
    }
    static string _antiaddictionaccchargeagegreaterthan16;
    /// <summary>
    /// Reads the "Acc" variant key. It is cached separately from the entry above.
    /// </summary>
    public static string AntiAddictionAccChargeAgeGreaterThan16
    {
        get
        {
            if (string.IsNullOrEmpty(_antiaddictionaccchargeagegreaterthan16))
            {
                _antiaddictionaccchargeagegreaterthan16 = language["AntiAddictionAccChargeAgeGreaterThan16"].ToString();
            }
            return _antiaddictionaccchargeagegreaterthan16;
        }
    }
    #endregion

    #region 海选
    static string _obsoletescorehint;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ObsoleteScoreHint
    {
        get
        {
            if (string.IsNullOrEmpty(_obsoletescorehint))
            {
                _obsoletescorehint = language["ObsoleteScoreHint"].ToString();
            }
            return _obsoletescorehint;
        }
    }
    static string _contestopencount;
    /// <summary>
    /// The first of many contest texts. Each reads its own key.
    /// </summary>
    public static string ContestOpenCount
    {
        get
        {
            if (string.IsNullOrEmpty(_contestopencount))
            {
                _contestopencount = language["ContestOpenCount"].ToString();
            }
            return _contestopencount;
        }
    }
    static string _contestcondition;
    /// <summary>
    /// Key "ContestCondition". It follows the same lazy caching.
    /// </summary>
    public static string ContestCondition
    {
        get
        {
            if (string.IsNullOrEmpty(_contestcondition))
            {
                _contestcondition = language["ContestCondition"].ToString();
            }
            return _contestcondition;
        }
    }
    static string _contestticketprice;
    /// <summary>
    /// Follows the same pattern. The text is returned as stored.
    /// </summary>
    public static string ContestTicketPrice
    {
        get
        {
            if (string.IsNullOrEmpty(_contestticketprice))
            {
                _contestticketprice = language["ContestTicketPrice"].ToString();
            }
            return _contestticketprice;
        }
    }
    static string _contestcounthint;
    /// <summary>
    /// Key "ContestCountHint". It is distinct from "ContestOpenCount" and "RemainContestCount".
    /// </summary>
    public static string ContestCountHint
    {
        get
        {
            if (string.IsNullOrEmpty(_contestcounthint))
            {
                _contestcounthint = language["ContestCountHint"].ToString();
            }
            return _contestcounthint;
        }
    }
    static string _contestregist;
    /// <summary>
    /// The key literal is "ContestRegist". "ContestRegistSuccess", "ContestRegistConfirm" and
    /// "ContestRegistCoinNotEnoughHint" are further separate entries.
    /// </summary>
    public static string ContestRegist
    {
        get
        {
            if (string.IsNullOrEmpty(_contestregist))
            {
                _contestregist = language["ContestRegist"].ToString();
            }
            return _contestregist;
        }
    }
    static string _contestregistsuccess;
    /// <summary>
    /// Reads "ContestRegistSuccess" once.
    /// </summary>
    public static string ContestRegistSuccess
    {
        get
        {
            if (string.IsNullOrEmpty(_contestregistsuccess))
            {
                _contestregistsuccess = language["ContestRegistSuccess"].ToString();
            }
            return _contestregistsuccess;
        }
    }
    static string _contestcountdown;
    /// <summary>
    /// Key "ContestCountDown" has a capital D. It differs from the "Countdown" spelling used in
    /// other keys, and each must match as written.
    /// </summary>
    public static string ContestCountDown
    {
        get
        {
            if (string.IsNullOrEmpty(_contestcountdown))
            {
                _contestcountdown = language["ContestCountDown"].ToString();
            }
            return _contestcountdown;
        }
    }
    static string _contestregistconfirm;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ContestRegistConfirm
    {
        get
        {
            if (string.IsNullOrEmpty(_contestregistconfirm))
            {
                _contestregistconfirm = language["ContestRegistConfirm"].ToString();
            }
            return _contestregistconfirm;
        }
    }
    static string _contestregistcoinnotenoughhint;
    /// <summary>
    /// Reads "ContestRegistCoinNotEnoughHint". It is distinct from PVECoinNotEnoughHint.
    /// </summary>
    public static string ContestRegistCoinNotEnoughHint
    {
        get
        {
            if (string.IsNullOrEmpty(_contestregistcoinnotenoughhint))
            {
                _contestregistcoinnotenoughhint = language["ContestRegistCoinNotEnoughHint"].ToString();
            }
            return _contestregistcoinnotenoughhint;
        }
    }
    static string _remaincontestcount;
    /// <summary>
    /// Follows the same pattern, with key "RemainContestCount".
    /// </summary>
    public static string RemainContestCount
    {
        get
        {
            if (string.IsNullOrEmpty(_remaincontestcount))
            {
                _remaincontestcount = language["RemainContestCount"].ToString();
            }
            return _remaincontestcount;
        }
    }
    static string _contestfightresulttitle;
    /// <summary>
    /// Key "ContestFightResultTitle". It is cached independently.
    /// </summary>
    public static string ContestFightResultTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_contestfightresulttitle))
            {
                _contestfightresulttitle = language["ContestFightResultTitle"].ToString();
            }
            return _contestfightresulttitle;
        }
    }
    static string _contestpresent;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ContestPresent
    {
        get
        {
            if (string.IsNullOrEmpty(_contestpresent))
            {
                _contestpresent = language["ContestPresent"].ToString();
            }
            return _contestpresent;
        }
    }
    static string _contestquitconfirm;
    /// <summary>
    /// Key "ContestQuitConfirm". It is separate from "QuitContestFightHint".
    /// </summary>
    public static string ContestQuitConfirm
    {
        get
        {
            if (string.IsNullOrEmpty(_contestquitconfirm))
            {
                _contestquitconfirm = language["ContestQuitConfirm"].ToString();
            }
            return _contestquitconfirm;
        }
    }
    static string _contestobsoletedtext;
    /// <summary>
    /// Follows the same pattern, with key "ContestObsoletedText".
    /// </summary>
    public static string ContestObsoletedText
    {
        get
        {
            if (string.IsNullOrEmpty(_contestobsoletedtext))
            {
                _contestobsoletedtext = language["ContestObsoletedText"].ToString();
            }
            return _contestobsoletedtext;
        }
    }
    static string _contestpassivewarning;
    /// <summary>
    /// Key "ContestPassiveWarning". It is cached apart from the abnormal warning.
    /// </summary>
    public static string ContestPassiveWarning
    {
        get
        {
            if (string.IsNullOrEmpty(_contestpassivewarning))
            {
                _contestpassivewarning = language["ContestPassiveWarning"].ToString();
            }
            return _contestpassivewarning;
        }
    }
    static string _contestabnormalwarning;
    /// <summary>
    /// Reads "ContestAbnormalWarning" once.
    /// </summary>
    public static string ContestAbnormalWarning
    {
        get
        {
            if (string.IsNullOrEmpty(_contestabnormalwarning))
            {
                _contestabnormalwarning = language["ContestAbnormalWarning"].ToString();
            }
            return _contestabnormalwarning;
        }
    }
    static string _quitcontestfighthint;
    /// <summary>
    /// Key "QuitContestFightHint". It sits alongside the separate PVP and PVE quit hints.
    /// </summary>
    public static string QuitContestFightHint
    {
        get
        {
            if (string.IsNullOrEmpty(_quitcontestfighthint))
            {
                _quitcontestfighthint = language["QuitContestFightHint"].ToString();
            }
            return _quitcontestfighthint;
        }
    }
    static string _startnextroundcontestcountdown;
    /// <summary>
    /// Key "StartNextRoundContestCountdown" uses a lower-case d in "Countdown", unlike
    /// "ContestCountDown" above. Each must match exactly.
    /// </summary>
    public static string StartNextRoundContestCountdown
    {
        get
        {
            if (string.IsNullOrEmpty(_startnextroundcontestcountdown))
            {
                _startnextroundcontestcountdown = language["StartNextRoundContestCountdown"].ToString();
            }
            return _startnextroundcontestcountdown;
        }
    }
    #endregion

    #region VIP
    static string _notbuyvip;
    /// <summary>
    /// The first of the VIP texts. Keys here spell "VIP" in capitals, and that case must match the
    /// JSON.
    /// </summary>
    public static string NotBuyVIP
    {
        get
        {
            if (string.IsNullOrEmpty(_notbuyvip))
            {
                _notbuyvip = language["NotBuyVIP"].ToString();
            }
            return _notbuyvip;
        }
    }
    static string _viptimeoutdate;
    /// <summary>
    /// Follows the same lazy pattern, with key "VIPTimeOutDate".
    /// </summary>
    public static string VIPTimeOutDate
    {
        get
        {
            if (string.IsNullOrEmpty(_viptimeoutdate))
            {
                _viptimeoutdate = language["VIPTimeOutDate"].ToString();
            }
            return _viptimeoutdate;
        }
    }
    static string _viptimeout;
    /// <summary>
    /// Key "VIPTimeOut". It is separate from "VIPTimeOutDate" and from the plain "TimeOut".
    /// </summary>
    public static string VIPTimeOut
    {
        get
        {
            if (string.IsNullOrEmpty(_viptimeout))
            {
                _viptimeout = language["VIPTimeOut"].ToString();
            }
            return _viptimeout;
        }
    }
    static string _buynowvip;
    /// <summary>
    /// Reads "BuyNowVIP" once.
    /// </summary>
    public static string BuyNowVIP
    {
        get
        {
            if (string.IsNullOrEmpty(_buynowvip))
            {
                _buynowvip = language["BuyNowVIP"].ToString();
            }
            return _buynowvip;
        }
    }
    static string _notopenawardvip;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string NotOpenAwardVIP
    {
        get
        {
            if (string.IsNullOrEmpty(_notopenawardvip))
            {
                _notopenawardvip = language["NotOpenAwardVIP"].ToString();
            }
            return _notopenawardvip;
        }
    }
    static string _buyagainvip;
    /// <summary>
    /// Key "BuyAgainVIP". It is cached independently.
    /// </summary>
    public static string BuyAgainVIP
    {
        get
        {
            if (string.IsNullOrEmpty(_buyagainvip))
            {
                _buyagainvip = language["BuyAgainVIP"].ToString();
            }
            return _buyagainvip;
        }
    }
    static string _viplevel;
    /// <summary>
    /// Key "VIPLevel" in capitals. It is separate from "VipLevelHint".
    /// </summary>
    public static string VIPLevel
    {
        get
        {
            if (string.IsNullOrEmpty(_viplevel))
            {
                _viplevel = language["VIPLevel"].ToString();
            }
            return _viplevel;
        }
    }
    static string _notviphint;
    /// <summary>
    /// Follows the same pattern, with key "NotVIPHint".
    /// </summary>
    public static string NotVIPHint
    {
        get
        {
            if (string.IsNullOrEmpty(_notviphint))
            {
                _notviphint = language["NotVIPHint"].ToString();
            }
            return _notviphint;
        }
    }
    #endregion

    #region 家族
    static string _familychatsendernameformat;
    /// <summary>
    /// The text is returned as stored. No sender name is inserted into it by this class.
    /// </summary>
    public static string FamilyChatSenderNameFormat
    {
        get
        {
            if (string.IsNullOrEmpty(_familychatsendernameformat))
            {
                _familychatsendernameformat = language["FamilyChatSenderNameFormat"].ToString();
            }
            return _familychatsendernameformat;
        }
    }
    static string _createfamily;
    /// <summary>
    /// Key "CreateFamily". It is separate from "CreateFamilyHint" and "CreateFamilyLogContent".
    /// </summary>
    public static string CreateFamily
    {
        get
        {
            if (string.IsNullOrEmpty(_createfamily))
            {
                _createfamily = language["CreateFamily"].ToString();
            }
            return _createfamily;
        }
    }
    static string _createfamilyhint;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string CreateFamilyHint
    {
        get
        {
            if (string.IsNullOrEmpty(_createfamilyhint))
            {
                _createfamilyhint = language["CreateFamilyHint"].ToString();
            }
            return _createfamilyhint;
        }
    }
    static string _notfindfamilyhint;
    /// <summary>
    /// Reads "NotFindFamilyHint" on first use.
    /// </summary>
    public static string NotFindFamilyHint
    {
        get
        {
            if (string.IsNullOrEmpty(_notfindfamilyhint))
            {
                _notfindfamilyhint = language["NotFindFamilyHint"].ToString();
            }
            return _notfindfamilyhint;
        }
    }
    static string _joinfamilysuccess;
    /// <summary>
    /// Key "JoinFamilySuccess". It is distinct from "JoinFamilyLogContent" and "JoinFamilyHello".
    /// </summary>
    public static string JoinFamilySuccess
    {
        get
        {
            if (string.IsNullOrEmpty(_joinfamilysuccess))
            {
                _joinfamilysuccess = language["JoinFamilySuccess"].ToString();
            }
            return _joinfamilysuccess;
        }
    }
    static string _findcantbeempty;
    /// <summary>
    /// Follows the same pattern, with key "FindCantBeEmpty".
    /// </summary>
    public static string FindCantBeEmpty
    {
        get
        {
            if (string.IsNullOrEmpty(_findcantbeempty))
            {
                _findcantbeempty = language["FindCantBeEmpty"].ToString();
            }
            return _findcantbeempty;
        }
    }
    static string _modifyidentitysuccess;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ModifyIdentitySuccess
    {
        get
        {
            if (string.IsNullOrEmpty(_modifyidentitysuccess))
            {
                _modifyidentitysuccess = language["ModifyIdentitySuccess"].ToString();
            }
            return _modifyidentitysuccess;
        }
    }
    static string _thinktwice;
    /// <summary>
    /// Key "ThinkTwice". It is cached independently.
    /// </summary>
    public static string ThinkTwice
    {
        get
        {
            if (string.IsNullOrEmpty(_thinktwice))
            {
                _thinktwice = language["ThinkTwice"].ToString();
            }
            return _thinktwice;
        }
    }
    static string _kickoutfamilyconfirmtext;
    /// <summary>
    /// The key literal "KickoutFamilyConfirmText" uses a lower-case "o" in Kickout. It must be
    /// matched exactly.
    /// </summary>
    public static string KickoutFamilyConfirmText
    {
        get
        {
            if (string.IsNullOrEmpty(_kickoutfamilyconfirmtext))
            {
                _kickoutfamilyconfirmtext = language["KickoutFamilyConfirmText"].ToString();
            }
            return _kickoutfamilyconfirmtext;
        }
    }
    static string _memberleavefamilyhint;
    /// <summary>
    /// Key "MemberLeaveFamilyHint". It is separate from the owner variant.
    /// </summary>
    public static string MemberLeaveFamilyHint
    {
        get
        {
            if (string.IsNullOrEmpty(_memberleavefamilyhint))
            {
                _memberleavefamilyhint = language["MemberLeaveFamilyHint"].ToString();
            }
            return _memberleavefamilyhint;
        }
    }
    static string _ownerleavefamilyhint;
    /// <summary>
    /// Reads "OwnerLeaveFamilyHint" once.
    /// </summary>
    public static string OwnerLeaveFamilyHint
    {
        get
        {
            if (string.IsNullOrEmpty(_ownerleavefamilyhint))
            {
                _ownerleavefamilyhint = language["OwnerLeaveFamilyHint"].ToString();
            }
            return _ownerleavefamilyhint;
        }
    }
    static string _notfoundeligiblefamilies;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string NotFoundEligibleFamilies
    {
        get
        {
            if (string.IsNullOrEmpty(_notfoundeligiblefamilies))
            {
                _notfoundeligiblefamilies = language["NotFoundEligibleFamilies"].ToString();
            }
            return _notfoundeligiblefamilies;
        }
    }
    static string _notyetjoined;
    /// <summary>
    /// Key "NotYetJoined". It follows the same lazy caching.
    /// </summary>
    public static string NotYetJoined
    {
        get
        {
            if (string.IsNullOrEmpty(_notyetjoined))
            {
                _notyetjoined = language["NotYetJoined"].ToString();
            }
            return _notyetjoined;
        }
    }
    static string _cannotbuyviphint;
    /// <summary>
    /// Key "CanNotBuyVIPHint" with capitals in "VIP". It is separate from the diamond variant.
    /// </summary>
    public static string CanNotBuyVIPHint
    {
        get
        {
            if (string.IsNullOrEmpty(_cannotbuyviphint))
            {
                _cannotbuyviphint = language["CanNotBuyVIPHint"].ToString();
            }
            return _cannotbuyviphint;
        }
    }
    static string _cannotbuydiamondhint;
    /// <summary>
    /// Reads "CanNotBuyDiamondHint". It is distinct from the plain "Diamond".
    /// </summary>
    public static string CanNotBuyDiamondHint
    {
        get
        {
            if (string.IsNullOrEmpty(_cannotbuydiamondhint))
            {
                _cannotbuydiamondhint = language["CanNotBuyDiamondHint"].ToString();
            }
            return _cannotbuydiamondhint;
        }
    }
    static string _familycondition;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string FamilyCondition
    {
        get
        {
            if (string.IsNullOrEmpty(_familycondition))
            {
                _familycondition = language["FamilyCondition"].ToString();
            }
            return _familycondition;
        }
    }
    static string _viphelptitle;
    /// <summary>
    /// One of two title/text pairs, VIP and family VIP. Each of the four reads its own key.
    /// </summary>
    public static string VIPHelpTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_viphelptitle))
            {
                _viphelptitle = language["VIPHelpTitle"].ToString();
            }
            return _viphelptitle;
        }
    }
    static string _viphelptext;
    /// <summary>
    /// Key "VIPHelpText". It is cached apart from the title.
    /// </summary>
    public static string VIPHelpText
    {
        get
        {
            if (string.IsNullOrEmpty(_viphelptext))
            {
                _viphelptext = language["VIPHelpText"].ToString();
            }
            return _viphelptext;
        }
    }
    static string _familyviphelptitle;
    /// <summary>
    /// Key "FamilyVIPHelpTitle". It is separate from "VIPHelpTitle".
    /// </summary>
    public static string FamilyVIPHelpTitle
    {
        get
        {
            if (string.IsNullOrEmpty(_familyviphelptitle))
            {
                _familyviphelptitle = language["FamilyVIPHelpTitle"].ToString();
            }
            return _familyviphelptitle;
        }
    }
    static string _familyviphelptext;
    /// <summary>
    /// Reads "FamilyVIPHelpText" once.
    /// </summary>
    public static string FamilyVIPHelpText
    {
        get
        {
            if (string.IsNullOrEmpty(_familyviphelptext))
            {
                _familyviphelptext = language["FamilyVIPHelpText"].ToString();
            }
            return _familyviphelptext;
        }
    }
    #endregion

    #region 形象
    static string _loadimagefail;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string LoadImageFail
    {
        get
        {
            if (string.IsNullOrEmpty(_loadimagefail))
            {
                _loadimagefail = language["LoadImageFail"].ToString();
            }
            return _loadimagefail;
        }
    }
    static string _photousedbyheadicon;
    /// <summary>
    /// Key "PhotoUsedByHeadIcon". It is cached independently.
    /// </summary>
    public static string PhotoUsedByHeadIcon
    {
        get
        {
            if (string.IsNullOrEmpty(_photousedbyheadicon))
            {
                _photousedbyheadicon = language["PhotoUsedByHeadIcon"].ToString();
            }
            return _photousedbyheadicon;
        }
    }
    static string _cantusephoto;
    /// <summary>
    /// Follows the same pattern, with key "CantUsePhoto".
    /// </summary>
    public static string CantUsePhoto
    {
        get
        {
            if (string.IsNullOrEmpty(_cantusephoto))
            {
                _cantusephoto = language["CantUsePhoto"].ToString();
            }
            return _cantusephoto;
        }
    }
    static string _timeout;
    /// <summary>
    /// Key "TimeOut". It is separate from "VIPTimeOut" and "MailTimeOut".
    /// </summary>
    public static string TimeOut
    {
        get
        {
            if (string.IsNullOrEmpty(_timeout))
            {
                _timeout = language["TimeOut"].ToString();
            }
            return _timeout;
        }
    }
    static string _vip;
    /// <summary>
    /// Key "VIP" alone. It is distinct from every longer key that contains VIP.
    /// </summary>
    public static string VIP
    {
        get
        {
            if (string.IsNullOrEmpty(_vip))
            {
                _vip = language["VIP"].ToString();
            }
            return _vip;
        }
    }
    static string _forever;
    /// <summary>
    /// Key "Forever". It is separate from "OwnForevery" and "UnlockForevery".
    /// </summary>
    public static string Forever
    {
        get
        {
            if (string.IsNullOrEmpty(_forever))
            {
                _forever = language["Forever"].ToString();
            }
            return _forever;
        }
    }
    #endregion

    #region 通用
    static string _cantbeempty;
    /// <summary>
    /// Follows the same lazy pattern, with key "CantBeEmpty".
    /// </summary>
    public static string CantBeEmpty
    {
        get
        {
            if (string.IsNullOrEmpty(_cantbeempty))
            {
                _cantbeempty = language["CantBeEmpty"].ToString();
            }
            return _cantbeempty;
        }
    }
    #endregion

    #region 选择地图
    static string _selectmaphelp;
    /// <summary>
    /// Reads "SelectMapHelp" on first use.
    /// </summary>
    public static string SelectMapHelp
    {
        get
        {
            if (string.IsNullOrEmpty(_selectmaphelp))
            {
                _selectmaphelp = language["SelectMapHelp"].ToString();
            }
            return _selectmaphelp;
        }
    }
    #endregion

    #region 游戏模式
    static string _unlockmode;
    /// <summary>
    /// Key "UnlockMode". It is separate from "UnlockRankModeHint".
    /// </summary>
    public static string UnlockMode
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockmode))
            {
                _unlockmode = language["UnlockMode"].ToString();
            }
            return _unlockmode;
        }
    }
    static string _gamemodefun;
    /// <summary>
    /// The first of five game-mode labels. Each reads its own "GameMode…" key.
    /// </summary>
    public static string GameModeFun
    {
        get
        {
            if (string.IsNullOrEmpty(_gamemodefun))
            {
                _gamemodefun = language["GameModeFun"].ToString();
            }
            return _gamemodefun;
        }
    }
    static string _gamemodecompetition;
    /// <summary>
    /// Key "GameModeCompetition". It is distinct from "CompetitionHint".
    /// </summary>
    public static string GameModeCompetition
    {
        get
        {
            if (string.IsNullOrEmpty(_gamemodecompetition))
            {
                _gamemodecompetition = language["GameModeCompetition"].ToString();
            }
            return _gamemodecompetition;
        }
    }
    static string _gamemoderoom;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string GameModeRoom
    {
        get
        {
            if (string.IsNullOrEmpty(_gamemoderoom))
            {
                _gamemoderoom = language["GameModeRoom"].ToString();
            }
            return _gamemoderoom;
        }
    }
    static string _gamemodecontest;
    /// <summary>
    /// Key "GameModeContest". It is cached independently.
    /// </summary>
    public static string GameModeContest
    {
        get
        {
            if (string.IsNullOrEmpty(_gamemodecontest))
            {
                _gamemodecontest = language["GameModeContest"].ToString();
            }
            return _gamemodecontest;
        }
    }
    static string _gamemodelaststand;
    /// <summary>
    /// Key "GameModeLastStand". It is separate from the "LastStand…" message keys.
    /// </summary>
    public static string GameModeLastStand
    {
        get
        {
            if (string.IsNullOrEmpty(_gamemodelaststand))
            {
                _gamemodelaststand = language["GameModeLastStand"].ToString();
            }
            return _gamemodelaststand;
        }
    }
    #endregion

    #region 道具模式
    static string _propsmode;
    /// <summary>
    /// Key "PropsMode". "NoPropsMode" is a different entry.
    /// </summary>
    public static string PropsMode
    {
        get
        {
            if (string.IsNullOrEmpty(_propsmode))
            {
                _propsmode = language["PropsMode"].ToString();
            }
            return _propsmode;
        }
    }
    static string _nopropsmode;
    /// <summary>
    /// Reads "NoPropsMode" once.
    /// </summary>
    public static string NoPropsMode
    {
        get
        {
            if (string.IsNullOrEmpty(_nopropsmode))
            {
                _nopropsmode = language["NoPropsMode"].ToString();
            }
            return _nopropsmode;
        }
    }
    static string _none;
    /// <summary>
    /// Key "None". This property and its key are named None; neither holds a null value.
    /// </summary>
    public static string None
    {
        get
        {
            if (string.IsNullOrEmpty(_none))
            {
                _none = language["None"].ToString();
            }
            return _none;
        }
    }
    #endregion

    #region 家族系统
    #region 家族日志
    static string _createfamilylogcontent;
    /// <summary>
    /// The first of seven family log texts, each with a key ending in "LogContent".
    /// </summary>
    public static string CreateFamilyLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_createfamilylogcontent))
            {
                _createfamilylogcontent = language["CreateFamilyLogContent"].ToString();
            }
            return _createfamilylogcontent;
        }
    }
    static string _joinfamilylogcontent;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string JoinFamilyLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_joinfamilylogcontent))
            {
                _joinfamilylogcontent = language["JoinFamilyLogContent"].ToString();
            }
            return _joinfamilylogcontent;
        }
    }
    static string _leavefamilylogcontent;
    /// <summary>
    /// Key "LeaveFamilyLogContent". It is distinct from "LeaveFamily".
    /// </summary>
    public static string LeaveFamilyLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_leavefamilylogcontent))
            {
                _leavefamilylogcontent = language["LeaveFamilyLogContent"].ToString();
            }
            return _leavefamilylogcontent;
        }
    }
    static string _kickedoutfamilylogcontent;
    /// <summary>
    /// The key literal "KickedoutFamilyLogContent" uses a lower-case "o". The JSON key must match
    /// it.
    /// </summary>
    public static string KickedoutFamilyLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_kickedoutfamilylogcontent))
            {
                _kickedoutfamilylogcontent = language["KickedoutFamilyLogContent"].ToString();
            }
            return _kickedoutfamilylogcontent;
        }
    }
    static string _openvipfamilylogcontent;
    /// <summary>
    /// Key "OpenVipFamilyLogContent" uses mixed-case "Vip". That case must match.
    /// </summary>
    public static string OpenVipFamilyLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_openvipfamilylogcontent))
            {
                _openvipfamilylogcontent = language["OpenVipFamilyLogContent"].ToString();
            }
            return _openvipfamilylogcontent;
        }
    }
    static string _vipfamilyexpiredlogcontent;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string VipFamilyExpiredLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_vipfamilyexpiredlogcontent))
            {
                _vipfamilyexpiredlogcontent = language["VipFamilyExpiredLogContent"].ToString();
            }
            return _vipfamilyexpiredlogcontent;
        }
    }
    static string _modifyfamilyidentitylogcontent;
    /// <summary>
    /// Key "ModifyFamilyIdentityLogContent". It is separate from "ModifyIdentitySuccess".
    /// </summary>
    public static string ModifyFamilyIdentityLogContent
    {
        get
        {
            if (string.IsNullOrEmpty(_modifyfamilyidentitylogcontent))
            {
                _modifyfamilyidentitylogcontent = language["ModifyFamilyIdentityLogContent"].ToString();
            }
            return _modifyfamilyidentitylogcontent;
        }
    }
    #endregion
    #endregion

    #region 观战房
    static string _seriousbattlingstatehint;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string SeriousBattlingStateHint
    {
        get
        {
            if (string.IsNullOrEmpty(_seriousbattlingstatehint))
            {
                _seriousbattlingstatehint = language["SeriousBattlingStateHint"].ToString();
            }
            return _seriousbattlingstatehint;
        }
    }
    static string _firstcompletebattlehint1;
    /// <summary>
    /// The trailing digit is part of the key. FirstCompleteBattleHint1 and FirstCompleteBattleHint2
    /// are separate entries, and neither can be reached by index.
    /// </summary>
    public static string FirstCompleteBattleHint1
    {
        get
        {
            if (string.IsNullOrEmpty(_firstcompletebattlehint1))
            {
                _firstcompletebattlehint1 = language["FirstCompleteBattleHint1"].ToString();
            }
            return _firstcompletebattlehint1;
        }
    }
    static string _firstcompletebattlehint2;
    /// <summary>
    /// Reads "FirstCompleteBattleHint2". GetText("FirstCompleteBattleHint" + n) gives the same text
    /// uncached, and returns the key itself when n has no entry.
    /// </summary>
    public static string FirstCompleteBattleHint2
    {
        get
        {
            if (string.IsNullOrEmpty(_firstcompletebattlehint2))
            {
                _firstcompletebattlehint2 = language["FirstCompleteBattleHint2"].ToString();
            }
            return _firstcompletebattlehint2;
        }
    }
    static string _someonecompletebattle;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string SomeoneCompleteBattle
    {
        get
        {
            if (string.IsNullOrEmpty(_someonecompletebattle))
            {
                _someonecompletebattle = language["SomeoneCompleteBattle"].ToString();
            }
            return _someonecompletebattle;
        }
    }
    static string _quitspectatehint;
    /// <summary>
    /// Key "QuitSpectateHint". It is cached independently.
    /// </summary>
    public static string QuitSpectateHint
    {
        get
        {
            if (string.IsNullOrEmpty(_quitspectatehint))
            {
                _quitspectatehint = language["QuitSpectateHint"].ToString();
            }
            return _quitspectatehint;
        }
    }
    #endregion

    #region 对局界面
    static string _playercombohint;
    /// <summary>
    /// Key "PlayerComboHint". It is separate from "Combo".
    /// </summary>
    public static string PlayerComboHint
    {
        get
        {
            if (string.IsNullOrEmpty(_playercombohint))
            {
                _playercombohint = language["PlayerComboHint"].ToString();
            }
            return _playercombohint;
        }
    }
    static string _firstunionchangedtoenemy;
    /// <summary>
    /// Key "FirstUnionChangedToEnemy". It is independent of the "ToUs" variant.
    /// </summary>
    public static string FirstUnionChangedToEnemy
    {
        get
        {
            if (string.IsNullOrEmpty(_firstunionchangedtoenemy))
            {
                _firstunionchangedtoenemy = language["FirstUnionChangedToEnemy"].ToString();
            }
            return _firstunionchangedtoenemy;
        }
    }
    static string _firstunionchangedtous;
    /// <summary>
    /// Reads "FirstUnionChangedToUs" once.
    /// </summary>
    public static string FirstUnionChangedToUs
    {
        get
        {
            if (string.IsNullOrEmpty(_firstunionchangedtous))
            {
                _firstunionchangedtous = language["FirstUnionChangedToUs"].ToString();
            }
            return _firstunionchangedtous;
        }
    }
    static string _firstplayerchanged;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string FirstPlayerChanged
    {
        get
        {
            if (string.IsNullOrEmpty(_firstplayerchanged))
            {
                _firstplayerchanged = language["FirstPlayerChanged"].ToString();
            }
            return _firstplayerchanged;
        }
    }
    #endregion

    #region 玩家来源
    static string _pc;
    /// <summary>
    /// The first of four platform labels read from the token. The keys "PC", "IOS", "Android" and
    /// "H5" must be matched in this case.
    /// </summary>
    public static string PC
    {
        get
        {
            if (string.IsNullOrEmpty(_pc))
            {
                _pc = language["PC"].ToString();
            }
            return _pc;
        }
    }
    static string _ios;
    /// <summary>
    /// Key "IOS" in capitals. "iOS" in the JSON would not match the ordinal lookup.
    /// </summary>
    public static string IOS
    {
        get
        {
            if (string.IsNullOrEmpty(_ios))
            {
                _ios = language["IOS"].ToString();
            }
            return _ios;
        }
    }
    static string _android;
    /// <summary>
    /// Key "Android". It follows the same lazy caching.
    /// </summary>
    public static string Android
    {
        get
        {
            if (string.IsNullOrEmpty(_android))
            {
                _android = language["Android"].ToString();
            }
            return _android;
        }
    }
    static string _h5;
    /// <summary>
    /// Key "H5". It is cached independently.
    /// </summary>
    public static string H5
    {
        get
        {
            if (string.IsNullOrEmpty(_h5))
            {
                _h5 = language["H5"].ToString();
            }
            return _h5;
        }
    }
    #endregion

    #region 查看玩家信息
    static string _requestsent;
    /// <summary>
    /// Key "RequestSent". It is distinct from "AddFriendReqSent".
    /// </summary>
    public static string RequestSent
    {
        get
        {
            if (string.IsNullOrEmpty(_requestsent))
            {
                _requestsent = language["RequestSent"].ToString();
            }
            return _requestsent;
        }
    }
    static string _other;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string Other
    {
        get
        {
            if (string.IsNullOrEmpty(_other))
            {
                _other = language["Other"].ToString();
            }
            return _other;
        }
    }
    static string _nearby;
    /// <summary>
    /// Reads "Nearby" once.
    /// </summary>
    public static string Nearby
    {
        get
        {
            if (string.IsNullOrEmpty(_nearby))
            {
                _nearby = language["Nearby"].ToString();
            }
            return _nearby;
        }
    }
    static string _lastpvp;
    /// <summary>
    /// Key "LastPVP". It follows the same lazy pattern.
    /// </summary>
    public static string LastPVP
    {
        get
        {
            if (string.IsNullOrEmpty(_lastpvp))
            {
                _lastpvp = language["LastPVP"].ToString();
            }
            return _lastpvp;
        }
    }
    static string _top;
    /// <summary>
    /// Key "Top". It is cached independently.
    /// </summary>
    public static string Top
    {
        get
        {
            if (string.IsNullOrEmpty(_top))
            {
                _top = language["Top"].ToString();
            }
            return _top;
        }
    }
    static string _invitefamilysuccess;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string InviteFamilySuccess
    {
        get
        {
            if (string.IsNullOrEmpty(_invitefamilysuccess))
            {
                _invitefamilysuccess = language["InviteFamilySuccess"].ToString();
            }
            return _invitefamilysuccess;
        }
    }
    static string _block;
    /// <summary>
    /// Key "Block". It is separate from "Unblock" and "LoginBlock".
    /// </summary>
    public static string Block
    {
        get
        {
            if (string.IsNullOrEmpty(_block))
            {
                _block = language["Block"].ToString();
            }
            return _block;
        }
    }
    static string _unblock;
    /// <summary>
    /// Reads "Unblock" once.
    /// </summary>
    public static string Unblock
    {
        get
        {
            if (string.IsNullOrEmpty(_unblock))
            {
                _unblock = language["Unblock"].ToString();
            }
            return _unblock;
        }
    }
    #endregion

    #region 追加奖励
    static string _mustdropaward;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string MustDropAward
    {
        get
        {
            if (string.IsNullOrEmpty(_mustdropaward))
            {
                _mustdropaward = language["MustDropAward"].ToString();
            }
            return _mustdropaward;
        }
    }
    #endregion

    #region 掉落概率
    static string _probability;
    /// <summary>
    /// Key "Probability". The returned text is a label only; this class computes no value.
    /// </summary>
    public static string Probability
    {
        get
        {
            if (string.IsNullOrEmpty(_probability))
            {
                _probability = language["Probability"].ToString();
            }
            return _probability;
        }
    }
    #endregion

    #region 玩家进入家族房
    static string _welcomejoin;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string WelcomeJoin
    {
        get
        {
            if (string.IsNullOrEmpty(_welcomejoin))
            {
                _welcomejoin = language["WelcomeJoin"].ToString();
            }
            return _welcomejoin;
        }
    }
    static string _changenewfamilymemberidentity;
    /// <summary>
    /// Key "ChangeNewFamilyMemberIdentity". It is cached independently.
    /// </summary>
    public static string ChangeNewFamilyMemberIdentity
    {
        get
        {
            if (string.IsNullOrEmpty(_changenewfamilymemberidentity))
            {
                _changenewfamilymemberidentity = language["ChangeNewFamilyMemberIdentity"].ToString();
            }
            return _changenewfamilymemberidentity;
        }
    }
    static string _welcomenewfamilymember;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string WelcomeNewFamilyMember
    {
        get
        {
            if (string.IsNullOrEmpty(_welcomenewfamilymember))
            {
                _welcomenewfamilymember = language["WelcomeNewFamilyMember"].ToString();
            }
            return _welcomenewfamilymember;
        }
    }
    static string _joinfamilyhello;
    /// <summary>
    /// Reads "JoinFamilyHello" once.
    /// </summary>
    public static string JoinFamilyHello
    {
        get
        {
            if (string.IsNullOrEmpty(_joinfamilyhello))
            {
                _joinfamilyhello = language["JoinFamilyHello"].ToString();
            }
            return _joinfamilyhello;
        }
    }
    #endregion

    #region 离开家族房
    static string _leavefamily;
    /// <summary>
    /// Key "LeaveFamily". It is separate from the member and owner leave hints.
    /// </summary>
    public static string LeaveFamily
    {
        get
        {
            if (string.IsNullOrEmpty(_leavefamily))
            {
                _leavefamily = language["LeaveFamily"].ToString();
            }
            return _leavefamily;
        }
    }
    #endregion

    #region 家族VIP
    static string _familyidentitychanged;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string FamilyIdentityChanged
    {
        get
        {
            if (string.IsNullOrEmpty(_familyidentitychanged))
            {
                _familyidentitychanged = language["FamilyIdentityChanged"].ToString();
            }
            return _familyidentitychanged;
        }
    }
    static string _familyvipexpired;
    /// <summary>
    /// Key "FamilyVipExpired" in mixed case. It is separate from "VipFamilyExpiredLogContent".
    /// </summary>
    public static string FamilyVipExpired
    {
        get
        {
            if (string.IsNullOrEmpty(_familyvipexpired))
            {
                _familyvipexpired = language["FamilyVipExpired"].ToString();
            }
            return _familyvipexpired;
        }
    }
    static string _familymemberopenfamilyvip;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string FamilyMemberOpenFamilyVip
    {
        get
        {
            if (string.IsNullOrEmpty(_familymemberopenfamilyvip))
            {
                _familymemberopenfamilyvip = language["FamilyMemberOpenFamilyVip"].ToString();
            }
            return _familymemberopenfamilyvip;
        }
    }
    #endregion

    #region 开宝箱确认界面
    static string _openboxnowconfirm;
    /// <summary>
    /// Key "OpenBoxNowConfirm". It is separate from "OpenNow".
    /// </summary>
    public static string OpenBoxNowConfirm
    {
        get
        {
            if (string.IsNullOrEmpty(_openboxnowconfirm))
            {
                _openboxnowconfirm = language["OpenBoxNowConfirm"].ToString();
            }
            return _openboxnowconfirm;
        }
    }
    static string _otherboxunlocking;
    /// <summary>
    /// Reads "OtherBoxUnlocking" once.
    /// </summary>
    public static string OtherBoxUnlocking
    {
        get
        {
            if (string.IsNullOrEmpty(_otherboxunlocking))
            {
                _otherboxunlocking = language["OtherBoxUnlocking"].ToString();
            }
            return _otherboxunlocking;
        }
    }
    #endregion

    #region 卡包界面
    static string _carrycardhint;
    /// <summary>
    /// Key "CarryCardHint". It is distinct from the Empty and Unlock carry-card hints.
    /// </summary>
    public static string CarryCardHint
    {
        get
        {
            if (string.IsNullOrEmpty(_carrycardhint))
            {
                _carrycardhint = language["CarryCardHint"].ToString();
            }
            return _carrycardhint;
        }
    }
    static string _full;
    /// <summary>
    /// Key "Full". It is separate from "TeamIsFull".
    /// </summary>
    public static string Full
    {
        get
        {
            if (string.IsNullOrEmpty(_full))
            {
                _full = language["Full"].ToString();
            }
            return _full;
        }
    }
    #endregion

    #region 帮助界面
    static string _hintusepropstodestroycell;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string HintUsePropsToDestroyCell
    {
        get
        {
            if (string.IsNullOrEmpty(_hintusepropstodestroycell))
            {
                _hintusepropstodestroycell = language["HintUsePropsToDestroyCell"].ToString();
            }
            return _hintusepropstodestroycell;
        }
    }
    static string _hintusepropstomaketrouble;
    /// <summary>
    /// Key "HintUsePropsToMakeTrouble". It is cached independently.
    /// </summary>
    public static string HintUsePropsToMakeTrouble
    {
        get
        {
            if (string.IsNullOrEmpty(_hintusepropstomaketrouble))
            {
                _hintusepropstomaketrouble = language["HintUsePropsToMakeTrouble"].ToString();
            }
            return _hintusepropstomaketrouble;
        }
    }
    #endregion

    #region 分享
    static string _sharecontent;
    /// <summary>
    /// Key "ShareContent". It is separate from the battle-share keys further down.
    /// </summary>
    public static string ShareContent
    {
        get
        {
            if (string.IsNullOrEmpty(_sharecontent))
            {
                _sharecontent = language["ShareContent"].ToString();
            }
            return _sharecontent;
        }
    }
    #endregion

    #region 保存
    static string _savesuccess;
    /// <summary>
    /// Follows the same lazy pattern, with key "SaveSuccess".
    /// </summary>
    public static string SaveSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_savesuccess))
			{
				_savesuccess = language["SaveSuccess"].ToString ();
			}
			return _savesuccess;
		}
	}
	#endregion

	#region 段位详细介绍
	static string _section1;
	/// <summary>
	/// The first of ten numbered entries, Section1 to Section10. Each is its own property, key and
	/// cache, and no array or loop ties them together.
	/// </summary>
	public static string Section1
	{
		get
		{
			if (string.IsNullOrEmpty (_section1))
			{
				// The space before the parentheses in ToString () is only formatting. The call is
				// the same JToken.ToString used everywhere else.
				_section1 = language["Section1"].ToString ();
			}
			return _section1;
		}
	}
	static string _section2;
	/// <summary>
	/// Reads "Section2". Example: GetText("Section2") returns the same text uncached, and
	/// GetText("Section11") returns "Section11".
	/// </summary>
	public static string Section2
	{
		get
		{
			if (string.IsNullOrEmpty (_section2))
			{
				_section2 = language["Section2"].ToString ();
			}
			return _section2;
		}
	}
	static string _section3;
	/// <summary>
	/// Follows the same lazy pattern, with key "Section3".
	/// </summary>
	public static string Section3
	{
		get
		{
			if (string.IsNullOrEmpty (_section3))
			{
				_section3 = language["Section3"].ToString ();
			}
			return _section3;
		}
	}
	static string _section4;
	/// <summary>
	/// Key "Section4". Its cache is separate from the other sections.
	/// </summary>
	public static string Section4
	{
		get
		{
			if (string.IsNullOrEmpty (_section4))
			{
				_section4 = language["Section4"].ToString ();
			}
			return _section4;
		}
	}
	static string _section5;
	/// <summary>
	/// Follows the same pattern, with key "Section5".
	/// </summary>
	public static string Section5
	{
		get
		{
			if (string.IsNullOrEmpty (_section5))
			{
				_section5 = language["Section5"].ToString ();
			}
			return _section5;
		}
	}
	static string _section6;
	/// <summary>
	/// Key "Section6". A missing entry throws on first read.
	/// </summary>
	public static string Section6
	{
		get
		{
			if (string.IsNullOrEmpty (_section6))
			{
				_section6 = language["Section6"].ToString ();
			}
			return _section6;
		}
	}
	static string _section7;
	/// <summary>
	/// Follows the same lazy pattern, with key "Section7".
	/// </summary>
	public static string Section7
	{
		get
		{
			if (string.IsNullOrEmpty (_section7))
			{
				_section7 = language["Section7"].ToString ();
			}
			return _section7;
		}
	}
	static string _section8;
	/// <summary>
	/// Key "Section8". It follows the same lazy caching.
	/// </summary>
	public static string Section8
	{
		get
		{
			if (string.IsNullOrEmpty (_section8))
			{
				_section8 = language["Section8"].ToString ();
			}
			return _section8;
		}
	}
	static string _section9;
	/// <summary>
	/// Follows the same pattern, with key "Section9".
	/// </summary>
	public static string Section9
	{
		get
		{
			if (string.IsNullOrEmpty (_section9))
			{
				_section9 = language["Section9"].ToString ();
			}
			return _section9;
		}
	}
	static string _section10;
	/// <summary>
	/// Key "Section10". The ordinal match keeps it distinct from "Section1".
	/// </summary>
	public static string Section10
	{
		get
		{
			if (string.IsNullOrEmpty (_section10))
			{
				_section10 = language["Section10"].ToString ();
			}
			return _section10;
		}
	}
	#endregion

	#region 点赞
	static string _likesuccess;
	/// <summary>
	/// This region has the same label as an earlier one. Regions only fold code in the editor, and
	/// these members sit in the same class as Like and LikeSelf.
	/// </summary>
	public static string LikeSuccess
	{
		get
		{
			if (string.IsNullOrEmpty (_likesuccess))
			{
				_likesuccess = language["LikeSuccess"].ToString ();
			}
			return _likesuccess;
		}
	}
	static string _got;
	/// <summary>
	/// Key "Got". It follows the same lazy pattern.
	/// </summary>
	public static string Got
	{
		get
		{
			if (string.IsNullOrEmpty (_got))
			{
				_got = language["Got"].ToString ();
			}
			return _got;
		}
	}
	static string _likenotenough;
	/// <summary>
	/// Reads "LikeNotEnough" once.
	/// </summary>
	public static string LikeNotEnough
	{
		get
		{
			if (string.IsNullOrEmpty (_likenotenough))
			{
				_likenotenough = language["LikeNotEnough"].ToString ();
			}
			return _likenotenough;
		}
	}
	#endregion

	#region 好友体力
	static string _acceptpowersucess;
	/// <summary>
	/// The key literal "AcceptPowerSucess" must match the JSON exactly.
	/// </summary>
	public static string AcceptPowerSucess
	{
		get
		{
			if (string.IsNullOrEmpty (_acceptpowersucess))
			{
				_acceptpowersucess = language["AcceptPowerSucess"].ToString ();
			}
			return _acceptpowersucess;
		}
	}
	static string _givepowersucess;
	/// <summary>
	/// The key literal "GivePowerSucess" is matched exactly, like its neighbour.
	/// </summary>
	public static string GivePowerSucess
	{
		get
		{
			if (string.IsNullOrEmpty (_givepowersucess))
			{
				_givepowersucess = language["GivePowerSucess"].ToString ();
			}
			return _givepowersucess;
		}
	}
	static string _friendonlinehint;
	/// <summary>
	/// Key "FriendOnLineHint" with a capital L. "FriendOnlineHint" would not be found.
	/// </summary>
	public static string FriendOnLineHint
	{
		get
		{
			if (string.IsNullOrEmpty (_friendonlinehint))
			{
				_friendonlinehint = language["FriendOnLineHint"].ToString ();
			}
			return _friendonlinehint;
		}
	}
	#endregion

	#region 登录&注册
	static string _inputpassword;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string InputPassword
	{
		get
		{
			if (string.IsNullOrEmpty (_inputpassword))
			{
				_inputpassword = language["InputPassword"].ToString ();
			}
			return _inputpassword;
		}
	}
	static string _inputoldpassword;
	/// <summary>
	/// Key "InputOldPassword". It is separate from "InputPassword".
	/// </summary>
	public static string InputOldPassword
	{
		get
		{
			if (string.IsNullOrEmpty (_inputoldpassword))
			{
				_inputoldpassword = language["InputOldPassword"].ToString ();
			}
			return _inputoldpassword;
		}
	}
	#endregion

	#region 签到
	static string _missionprocess;
	/// <summary>
	/// Key "MissionProcess". It follows the same lazy pattern.
	/// </summary>
	public static string MissionProcess
	{
		get
		{
			if (string.IsNullOrEmpty (_missionprocess))
			{
				_missionprocess = language["MissionProcess"].ToString ();
			}
			return _missionprocess;
		}
	}
	static string _signedintitle;
	/// <summary>
	/// Key "SignedinTitle" with a lower-case i. It must be matched exactly.
	/// </summary>
	public static string SignedinTitle
	{
		get
		{
			if (string.IsNullOrEmpty (_signedintitle))
			{
				_signedintitle = language["SignedinTitle"].ToString ();
			}
			return _signedintitle;
		}
	}
	#endregion

	#region VIP升级面板
	static string _point;
	/// <summary>
	/// Key "Point". It is distinct from "PointCurrency".
	/// </summary>
	public static string Point
	{
		get
		{
			if (string.IsNullOrEmpty (_point))
			{
				_point = language["Point"].ToString ();
			}
			return _point;
		}
	}
	static string _vipgrowrate;
	/// <summary>
	/// The first of several "VIPGrow…" keys, each read and cached on its own.
	/// </summary>
	public static string VIPGrowRate
	{
		get
		{
			if (string.IsNullOrEmpty (_vipgrowrate))
			{
				_vipgrowrate = language["VIPGrowRate"].ToString ();
			}
			return _vipgrowrate;
		}
	}
	static string _vipgrowstop;
	/// <summary>
	/// Follows the same pattern, with key "VIPGrowStop".
	/// </summary>
	public static string VIPGrowStop
	{
		get
		{
			if (string.IsNullOrEmpty (_vipgrowstop))
			{
				_vipgrowstop = language["VIPGrowStop"].ToString ();
			}
			return _vipgrowstop;
		}
	}
	static string _vipgrownextlevel;
	/// <summary>
	/// Reads "VIPGrowNextLevel" once.
	/// </summary>
	public static string VIPGrowNextLevel
	{
		get
		{
			if (string.IsNullOrEmpty (_vipgrownextlevel))
			{
				_vipgrownextlevel = language["VIPGrowNextLevel"].ToString ();
			}
			return _vipgrownextlevel;
		}
	}
	static string _vipgrowdown;
	/// <summary>
	/// Key "VIPGrowDown". It is cached independently.
	/// </summary>
	public static string VIPGrowDown
	{
		get
		{
			if (string.IsNullOrEmpty (_vipgrowdown))
			{
				_vipgrowdown = language["VIPGrowDown"].ToString ();
			}
			return _vipgrowdown;
		}
	}
	static string _vipunlock;
	/// <summary>
	/// Key "VIPUnlock". It is separate from the plain "Unlock".
	/// </summary>
	public static string VIPUnlock
	{
		get
		{
			if (string.IsNullOrEmpty (_vipunlock))
			{
				_vipunlock = language["VIPUnlock"].ToString ();
			}
			return _vipunlock;
		}
	}
	#endregion

	#region VIP权益面板
	static string _yourrankis;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string YourRankIs
    {
        get
        {
            if (string.IsNullOrEmpty(_yourrankis))
            {
                _yourrankis = language["YourRankIs"].ToString();
            }
            return _yourrankis;
        }
    }
    static string _recommend;
	/// <summary>
	/// Key "Recommend". It is cached independently.
	/// </summary>
	public static string Recommend
	{
		get
		{
			if (string.IsNullOrEmpty (_recommend))
			{
				_recommend = language["Recommend"].ToString ();
			}
			return _recommend;
		}
	}
	static string _bestdeal;
	/// <summary>
	/// Follows the same pattern.
	/// </summary>
	public static string BestDeal
	{
		get
		{
			if (string.IsNullOrEmpty (_bestdeal))
			{
				_bestdeal = language["BestDeal"].ToString ();
			}
			return _bestdeal;
		}
	}
	static string _missfirstpay;
	/// <summary>
	/// Reads "MissFirstPay" once.
	/// </summary>
	public static string MissFirstPay
	{
		get
		{
			if (string.IsNullOrEmpty (_missfirstpay))
			{
				_missfirstpay = language["MissFirstPay"].ToString ();
			}
			return _missfirstpay;
		}
	}
    static string _viprenewhint;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string VIPRenewHint
	{
		get
		{
			if (string.IsNullOrEmpty (_viprenewhint))
			{
				_viprenewhint = language["VIPRenewHint"].ToString ();
			}
			return _viprenewhint;
		}
	}
    static string _ownforevery;
	/// <summary>
	/// The key literal "OwnForevery" must match the JSON exactly. It is unrelated to "Forever".
	/// </summary>
	public static string OwnForevery
	{
		get
		{
			if (string.IsNullOrEmpty (_ownforevery))
			{
				_ownforevery = language["OwnForevery"].ToString ();
			}
			return _ownforevery;
		}
	}
    static string _unlockforevery;
	/// <summary>
	/// The key literal "UnlockForevery" is matched exactly, as written.
	/// </summary>
	public static string UnlockForevery
	{
		get
		{
			if (string.IsNullOrEmpty (_unlockforevery))
			{
				_unlockforevery = language["UnlockForevery"].ToString ();
			}
			return _unlockforevery;
		}
	}
    static string _uselimitedtime;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string UseLimitedTime
	{
		get
		{
			if (string.IsNullOrEmpty (_uselimitedtime))
			{
				_uselimitedtime = language["UseLimitedTime"].ToString ();
			}
			return _uselimitedtime;
		}
	}

    static string _newrole;
	/// <summary>
	/// Key "NewRole". It is separate from "RoleCount".
	/// </summary>
	public static string NewRole
	{
		get
		{
			if (string.IsNullOrEmpty (_newrole))
			{
				_newrole = language["NewRole"].ToString ();
			}
			return _newrole;
		}
	}
	static string _newfasion;
	/// <summary>
	/// The key literal "NewFasion" is matched exactly, as written.
	/// </summary>
	public static string NewFasion
	{
		get
		{
			if (string.IsNullOrEmpty (_newfasion))
			{
				_newfasion = language["NewFasion"].ToString ();
			}
			return _newfasion;
		}
	}

	static string _rolecount;
	/// <summary>
	/// Key "RoleCount". The text is returned as stored, with no count inserted here.
	/// </summary>
	public static string RoleCount
	{
		get
		{
			if (string.IsNullOrEmpty (_rolecount))
			{
				_rolecount = language["RoleCount"].ToString ();
			}
			return _rolecount;
		}
	}
	static string _fasioncount;
	/// <summary>
	/// The key literal "FasionCount" shares the spelling of "NewFasion". Both must match the JSON.
	/// </summary>
	public static string FasionCount
	{
		get
		{
			if (string.IsNullOrEmpty (_fasioncount))
			{
				_fasioncount = language["FasionCount"].ToString ();
			}
			return _fasioncount;
		}
	}

	static string _confirmbuyrole;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string ConfirmBuyRole
    {
        get
        {
            if (string.IsNullOrEmpty(_confirmbuyrole))
            {
                _confirmbuyrole = language["ConfirmBuyRole"].ToString();
            }
            return _confirmbuyrole;
        }
    }
    #endregion

    #region 引导战斗
    static string _quitguidefighthint;
    /// <summary>
    /// Key "QuitGuideFightHint". It is separate from the other quit hints.
    /// </summary>
    public static string QuitGuideFightHint
    {
        get
        {
            if (string.IsNullOrEmpty(_quitguidefighthint))
            {
                _quitguidefighthint = language["QuitGuideFightHint"].ToString();
            }
            return _quitguidefighthint;
        }
    }
    static string _gotorightnow;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string GoToRightNow
    {
        get
        {
            if (string.IsNullOrEmpty(_gotorightnow))
            {
                _gotorightnow = language["GoToRightNow"].ToString();
            }
            return _gotorightnow;
        }
    }
    static string _fightfinished;
    /// <summary>
    /// Key "FightFinished". It is cached independently.
    /// </summary>
    public static string FightFinished
    {
        get
        {
            if (string.IsNullOrEmpty(_fightfinished))
            {
                _fightfinished = language["FightFinished"].ToString();
            }
            return _fightfinished;
        }
    }
    #endregion

    #region PVE关卡时间限制
    static string _pveleveltimelimit;
    /// <summary>
    /// Key "PveLevelTimeLimit" uses mixed-case "Pve", unlike the "PVE…" keys. That case must match.
    /// </summary>
    public static string PveLevelTimeLimit
    {
        get
        {
            if (string.IsNullOrEmpty(_pveleveltimelimit))
            {
                _pveleveltimelimit = language["PveLevelTimeLimit"].ToString();
            }
            return _pveleveltimelimit;
        }
    }
    #endregion

    #region 匹配失败
    static string _matchfail;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string MatchFail
    {
        get
        {
            if (string.IsNullOrEmpty(_matchfail))
            {
                _matchfail = language["MatchFail"].ToString();
            }
            return _matchfail;
        }
    }
    #endregion

    #region 使用VIP体验卡
    static string _confirmusevipcard;
    /// <summary>
    /// Key "ConfirmUseVipCard". It follows the same lazy caching.
    /// </summary>
    public static string ConfirmUseVipCard
	{
		get
		{
			if (string.IsNullOrEmpty (_confirmusevipcard))
			{
				_confirmusevipcard = language["ConfirmUseVipCard"].ToString ();
			}
			return _confirmusevipcard;
		}
	}
	#endregion

	#region 战斗分享文本
	static string _sharewincontent;
	/// <summary>
	/// The first of six share texts. The space before the indexer bracket is only formatting.
	/// </summary>
	public static string ShareWinContent
	{
		get
		{
			if (string.IsNullOrEmpty (_sharewincontent))
			{
				_sharewincontent = language ["ShareWinContent"].ToString ();
			}
			return _sharewincontent;
		}
	}
	static string _sharelosecontent;
	/// <summary>
	/// Key "ShareLoseContent". It is separate from the win variant.
	/// </summary>
	public static string ShareLoseContent
	{
		get
		{
			if (string.IsNullOrEmpty (_sharelosecontent))
			{
				_sharelosecontent = language ["ShareLoseContent"].ToString ();
			}
			return _sharelosecontent;
		}
	}
	static string _sharerankwincontent;
	/// <summary>
	/// Follows the same lazy pattern.
	/// </summary>
	public static string ShareRankWinContent
	{
		get
		{
			if (string.IsNullOrEmpty (_sharerankwincontent))
			{
				_sharerankwincontent = language ["ShareRankWinContent"].ToString ();
			}
			return _sharerankwincontent;
		}
	}
	static string _sharelowrankcontent;
	/// <summary>
	/// Reads "ShareLowRankContent" once.
	/// </summary>
	public static string ShareLowRankContent
	{
		get
		{
			if (string.IsNullOrEmpty (_sharelowrankcontent))
			{
				_sharelowrankcontent = language ["ShareLowRankContent"].ToString ();
			}
			return _sharelowrankcontent;
		}
	}
	static string _sharefamilycontent;
	/// <summary>
	/// Key "ShareFamilyContent". It is cached independently.
	/// </summary>
	public static string ShareFamilyContent
	{
		get
		{
			if (string.IsNullOrEmpty (_sharefamilycontent))
			{
				_sharefamilycontent = language ["ShareFamilyContent"].ToString ();
			}
			return _sharefamilycontent;
		}
	}
	static string _sharedivisioncontent;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string ShareDivisionContent
    {
        get
        {
            if (string.IsNullOrEmpty(_sharedivisioncontent))
            {
                _sharedivisioncontent = language["ShareDivisionContent"].ToString();
            }
            return _sharedivisioncontent;
        }
    }
    #endregion

    #region Last Stand
    static string _laststandhintmsg1;
    /// <summary>
    /// The first of eight numbered hint keys, LastStandHintMsg1 to LastStandHintMsg8. Each is a
    /// separate entry, and none is reachable by index.
    /// </summary>
    public static string LastStandHintMsg1
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg1))
            {
                _laststandhintmsg1 = language["LastStandHintMsg1"].ToString();
            }
            return _laststandhintmsg1;
        }
    }
    static string _laststandhintmsg2;
    /// <summary>
    /// Key "LastStandHintMsg2". GetText("LastStandHintMsg" + n) returns the same text uncached.
    /// </summary>
    public static string LastStandHintMsg2
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg2))
            {
                _laststandhintmsg2 = language["LastStandHintMsg2"].ToString();
            }
            return _laststandhintmsg2;
        }
    }
    static string _laststandhintmsg3;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string LastStandHintMsg3
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg3))
            {
                _laststandhintmsg3 = language["LastStandHintMsg3"].ToString();
            }
            return _laststandhintmsg3;
        }
    }
    static string _laststandhintmsg4;
    /// <summary>
    /// Key "LastStandHintMsg4". It is cached independently.
    /// </summary>
    public static string LastStandHintMsg4
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg4))
            {
                _laststandhintmsg4 = language["LastStandHintMsg4"].ToString();
            }
            return _laststandhintmsg4;
        }
    }
    static string _laststandhintmsg5;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string LastStandHintMsg5
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg5))
            {
                _laststandhintmsg5 = language["LastStandHintMsg5"].ToString();
            }
            return _laststandhintmsg5;
        }
    }
    static string _laststandhintmsg6;
    /// <summary>
    /// Key "LastStandHintMsg6". A missing entry throws on first read.
    /// </summary>
    public static string LastStandHintMsg6
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg6))
            {
                _laststandhintmsg6 = language["LastStandHintMsg6"].ToString();
            }
            return _laststandhintmsg6;
        }
    }
    static string _laststandhintmsg7;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string LastStandHintMsg7
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg7))
            {
                _laststandhintmsg7 = language["LastStandHintMsg7"].ToString();
            }
            return _laststandhintmsg7;
        }
    }
    static string _laststandhintmsg8;
    /// <summary>
    /// Key "LastStandHintMsg8". This is the last of the numbered hints.
    /// </summary>
    public static string LastStandHintMsg8
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandhintmsg8))
            {
                _laststandhintmsg8 = language["LastStandHintMsg8"].ToString();
            }
            return _laststandhintmsg8;
        }
    }
    static string _laststandsystemchatmsg1;
    /// <summary>
    /// The first of three numbered system chat keys, separate from the hint series above.
    /// </summary>
    public static string LastStandSystemChatMsg1
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandsystemchatmsg1))
            {
                _laststandsystemchatmsg1 = language["LastStandSystemChatMsg1"].ToString();
            }
            return _laststandsystemchatmsg1;
        }
    }
    static string _laststandsystemchatmsg2;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string LastStandSystemChatMsg2
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandsystemchatmsg2))
            {
                _laststandsystemchatmsg2 = language["LastStandSystemChatMsg2"].ToString();
            }
            return _laststandsystemchatmsg2;
        }
    }
    static string _laststandsystemchatmsg3;
    /// <summary>
    /// Key "LastStandSystemChatMsg3". It is cached independently.
    /// </summary>
    public static string LastStandSystemChatMsg3
    {
        get
        {
            if (string.IsNullOrEmpty(_laststandsystemchatmsg3))
            {
                _laststandsystemchatmsg3 = language["LastStandSystemChatMsg3"].ToString();
            }
            return _laststandsystemchatmsg3;
        }
    }
    #endregion

    #region 签到
    static string _signedincheckconfirm;
    /// <summary>
    /// Key "SignedinCheckConfirm" with a lower-case i, matching "SignedinTitle" in style.
    /// </summary>
    public static string SignedinCheckConfirm
    {
        get
        {
            if (string.IsNullOrEmpty(_signedincheckconfirm))
            {
                _signedincheckconfirm = language["SignedinCheckConfirm"].ToString();
            }
            return _signedincheckconfirm;
        }
    }
    #endregion

    #region 修改昵称
    static string _freemodifynamecount;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string FreeModifyNameCount
    {
        get
        {
            if (string.IsNullOrEmpty(_freemodifynamecount))
            {
                _freemodifynamecount = language["FreeModifyNameCount"].ToString();
            }
            return _freemodifynamecount;
        }
    }
    static string _modifynamecost;
    /// <summary>
    /// Key "ModifyNameCost". It is separate from "CostModifyNicknameHint".
    /// </summary>
    public static string ModifyNameCost
    {
        get
        {
            if (string.IsNullOrEmpty(_modifynamecost))
            {
                _modifynamecost = language["ModifyNameCost"].ToString();
            }
            return _modifynamecost;
        }
    }
    static string _costmodifynicknamehint;
    /// <summary>
    /// Reads "CostModifyNicknameHint" once.
    /// </summary>
    public static string CostModifyNicknameHint
    {
        get
        {
            if (string.IsNullOrEmpty(_costmodifynicknamehint))
            {
                _costmodifynicknamehint = language["CostModifyNicknameHint"].ToString();
            }
            return _costmodifynicknamehint;
        }
    }
    #endregion

    #region 邮件
    static string _mailtimeout;
    /// <summary>
    /// This region shares its label with the earlier mail region. The key "MailTimeOut" is distinct
    /// from "TimeOut".
    /// </summary>
    public static string MailTimeOut
    {
        get
        {
            if (string.IsNullOrEmpty(_mailtimeout))
            {
                _mailtimeout = language["MailTimeOut"].ToString();
            }
            return _mailtimeout;
        }
    }
    #endregion

    #region 开启排位赛条件不满足提示
    static string _unlockrankmodehint;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string UnlockRankModeHint
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockrankmodehint))
            {
                _unlockrankmodehint = language["UnlockRankModeHint"].ToString();
            }
            return _unlockrankmodehint;
        }
    }
    #endregion

    #region 登录
    static string _signinby;
    /// <summary>
    /// Key "SignInBy". It is separate from "SignInByGuest".
    /// </summary>
    public static string SignInBy
    {
        get
        {
            if (string.IsNullOrEmpty(_signinby))
            {
                _signinby = language["SignInBy"].ToString();
            }
            return _signinby;
        }
    }
    static string _signinbyguest;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string SignInByGuest
    {
        get
        {
            if (string.IsNullOrEmpty(_signinbyguest))
            {
                _signinbyguest = language["SignInByGuest"].ToString();
            }
            return _signinbyguest;
        }
    }
    static string _google;
    /// <summary>
    /// The first of several keys named after sign-in services. Each reads its own entry with the
    /// same lazy caching.
    /// </summary>
    public static string Google
    {
        get
        {
            if (string.IsNullOrEmpty(_google))
            {
                _google = language["Google"].ToString();
            }
            return _google;
        }
    }
    static string _apple;
    /// <summary>
    /// Key "Apple". It follows the same lazy pattern.
    /// </summary>
    public static string Apple
    {
        get
        {
            if (string.IsNullOrEmpty(_apple))
            {
                _apple = language["Apple"].ToString();
            }
            return _apple;
        }
    }
    static string _facebook;
    /// <summary>
    /// Key "Facebook". It is cached independently.
    /// </summary>
    public static string Facebook
    {
        get
        {
            if (string.IsNullOrEmpty(_facebook))
            {
                _facebook = language["Facebook"].ToString();
            }
            return _facebook;
        }
    }
    static string _qq;
    /// <summary>
    /// Key "QQ" in capitals. The match is exact.
    /// </summary>
    public static string QQ
    {
        get
        {
            if (string.IsNullOrEmpty(_qq))
            {
                _qq = language["QQ"].ToString();
            }
            return _qq;
        }
    }
    static string _weixin;
    /// <summary>
    /// Key "WeiXin". It follows the same pattern.
    /// </summary>
    public static string WeiXin
    {
        get
        {
            if (string.IsNullOrEmpty(_weixin))
            {
                _weixin = language["WeiXin"].ToString();
            }
            return _weixin;
        }
    }
    static string _guest;
    /// <summary>
    /// Key "Guest". It is separate from "SignInByGuest".
    /// </summary>
    public static string Guest
    {
        get
        {
            if (string.IsNullOrEmpty(_guest))
            {
                _guest = language["Guest"].ToString();
            }
            return _guest;
        }
    }
    static string _official;
    /// <summary>
    /// Follows the same lazy pattern.
    /// </summary>
    public static string Official
    {
        get
        {
            if (string.IsNullOrEmpty(_official))
            {
                _official = language["Official"].ToString();
            }
            return _official;
        }
    }
    #endregion

    #region 绑定账号
    static string _bindaccounthint;
    /// <summary>
    /// Key "BindAccountHint". It is distinct from "BindAccount".
    /// </summary>
    public static string BindAccountHint
    {
        get
        {
            if (string.IsNullOrEmpty(_bindaccounthint))
            {
                _bindaccounthint = language["BindAccountHint"].ToString();
            }
            return _bindaccounthint;
        }
    }
    static string _bindaccountsuccess;
    /// <summary>
    /// Follows the same pattern.
    /// </summary>
    public static string BindAccountSuccess
    {
        get
        {
            if (string.IsNullOrEmpty(_bindaccountsuccess))
            {
                _bindaccountsuccess = language["BindAccountSuccess"].ToString();
            }
            return _bindaccountsuccess;
        }
    }
    static string _loginaccount;
    /// <summary>
    /// Key "LoginAccount". It is separate from the nameof-based Login.
    /// </summary>
    public static string LoginAccount
    {
        get
        {
            if (string.IsNullOrEmpty(_loginaccount))
            {
                _loginaccount = language["LoginAccount"].ToString();
            }
            return _loginaccount;
        }
    }
    static string _bindaccount;
    /// <summary>
    /// Reads "BindAccount" once.
    /// </summary>
    public static string BindAccount
    {
        get
        {
            if (string.IsNullOrEmpty(_bindaccount))
            {
                _bindaccount = language["BindAccount"].ToString();
            }
            return _bindaccount;
        }
    }
    static string _mobilenumber;
    /// <summary>
    /// Key "MobileNumber". It is cached independently.
    /// </summary>
    public static string MobileNumber
    {
        get
        {
            if (string.IsNullOrEmpty(_mobilenumber))
            {
                _mobilenumber = language["MobileNumber"].ToString();
            }
            return _mobilenumber;
        }
    }
    #endregion

    #region 任务key
    static string _missioncompleted;
    /// <summary>
    /// Key "MissionCompleted". It is separate from "MissionStateFinished".
    /// </summary>
    public static string MissionCompleted
    {
        get
        {
            if (string.IsNullOrEmpty(_missioncompleted))
            {
                _missioncompleted = language["MissionCompleted"].ToString();
            }
            return _missioncompleted;
        }
    }
    #endregion

    #region 功能开启key
    static string _subsystemisunlock;
    /// <summary>
    /// The last lazily cached text. To add another, declare a private static field and a getter
    /// that follows this pattern, then add the matching key to the JSON before any code reads it.
    /// </summary>
    public static string SubsystemIsUnlock
    {
        get
        {
            if (string.IsNullOrEmpty(_subsystemisunlock))
            {
                _subsystemisunlock = language["SubsystemIsUnlock"].ToString();
            }
            return _subsystemisunlock;
        }
    }
    #endregion
}
