/*
 * Platform that, on top of the shared login and payment flow, initialises a native Android SDK
 * with the AppId and Channel from its config and forwards game events to it. Each ReportEvent
 * method calls the Java method of the same name with a lowercase first letter, passing its
 * arguments in the same order. Every native call in this class, including the one in Init, is
 * skipped when running in the editor, so in the editor the report methods do nothing.
 */
using Newtonsoft.Json.Linq;

using Common;
using Models;
using AppCore.Controllers;
using UnityEngine;

namespace AppCore
{
    [Platform]
    public class TouTiaoPlatform : Platform, ITouTiaoPlatform
    {
        /// <summary>
        /// Both fields are read once from the config in the constructor and used only by the native
        /// init call in Init.
        /// </summary>
        private readonly string _appId;
        private readonly string _channel;

        public TouTiaoPlatform(int id, JObject config)
            : base(id, config)
        {
            _appId = (string)config["AppId"];
            _channel = (string)config["Channel"];
        }

        public override void Init()
        {
            base.Init();

            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("init", _appId, _channel);
            }
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        public override int Login(AccountType accountType, string account, string password)
        {
            // An immediate non-zero code is reported to OnLogin here; later outcomes arrive
            // through the base class handler.
            int errorCode = Singleton<AuthController>.Instance.Login(accountType, account, password, CheckIsThirdGuest(accountType), string.Empty);
            if (errorCode != 0)
            {
                OnLogin?.Invoke(this, errorCode);
            }

            return errorCode;
        }

        public override int AuthenticateRealName(string name = "", string idCard = "")
        {
            // With quiet authentication on, the account name is sent as both name and ID card.
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledQuietAuthenticateRealName)
            {
                name = Singleton<AuthController>.Instance.Account;
                idCard = Singleton<AuthController>.Instance.Account;
            }

            return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
        }

        public override int AddPayOrder(string defineName)
        {
            // Order creation goes straight to PayController; with no DoAddPayOrder override, a
            // created order is only announced through OnAddPayOrder.
            return Singleton<PayController>.Instance.AddPayOrder(defineName, string.Empty);
        }

        public override int BindThird(AccountType accountType)
        {
            // Returns the constant 4; binding sends no request.
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }

        public void ReportEventRegister(string method, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventRegister", method, isSuccess);
            }
        }

        /// <summary>
        /// The Java method is matched by name and by the types of the arguments as passed, so their
        /// order and their int, bool and string types must match the Java side.
        /// </summary>
        public void ReportEventPurchase(string contentType, string contentName, string contentId, int contentNumber, string paymentChannel, string currency, bool isSuccess, int currencyAmount)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventPurchase", contentType, contentName, contentId, contentNumber, paymentChannel, currency, isSuccess, currencyAmount);
            }
        }

        /// <summary>
        /// The account type goes to the native side as a string, not as the AccountType enum used
        /// elsewhere in the platform.
        /// </summary>
        public void ReportEventAccessAccount(string accountType, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventAccessAccount", accountType, isSuccess);
            }
        }

        public void ReportEventAccessPaymentChannel(string paymentChannel, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventAccessPaymentChannel", paymentChannel, isSuccess);
            }
        }

        /// <summary>
        /// The add-cart and add-to-favorite reports take the same five arguments in the same order
        /// and differ only in the Java method they call.
        /// </summary>
        public void ReportEventAddCart(string contentType, string contentName, string contentId, int contentNumber, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventAddCart", contentType, contentName, contentId, contentNumber, isSuccess);
            }
        }

        public void ReportEventAddToFavorite(string contentType, string contentName, string contentId, int contentNumber, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventAddToFavorite", contentType, contentName, contentId, contentNumber, isSuccess);
            }
        }

        /// <summary>
        /// Same positional mapping as the purchase report, with the virtual-currency flag and name
        /// placed between the item count and the real currency.
        /// </summary>
        public void ReportEventCheckOut(string contentType, string contentName, string contentId, int contentNumber, bool isVirtualCurrency, string virtualCurrency, string currency, bool isSuccess, int currencyAmount)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventCheckOut", contentType, contentName, contentId, contentNumber, isVirtualCurrency, virtualCurrency, currency, isSuccess, currencyAmount);
            }
        }

        public void ReportEventCreateGameRole(string gameRoleId)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventCreateGameRole", gameRoleId);
            }
        }

        public void ReportEventLogin(string method, bool isSuccess)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventLogin", method, isSuccess);
            }
        }

        /// <summary>
        /// The level is passed as a Java int, and nothing here limits its range.
        /// </summary>
        public void ReportEventUpdateLevel(int level)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventUpdateLevel", level);
            }
        }

        public void ReportEventQuest(string questId, string questType, string questName, int questNo, bool isSuccess, string description)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventQuest", questId, questType, questName, questNo, isSuccess, description);
            }
        }

        /// <summary>
        /// The only content report that carries neither a count nor a success flag.
        /// </summary>
        public void ReportEventViewContent(string contentType, string contentName, string contentId)
        {
            if (!Application.isEditor)
            {
                AndroidNative.Instance.JavaObject.Call("reportEventViewContent", contentType, contentName, contentId);
            }
        }
    }
}
