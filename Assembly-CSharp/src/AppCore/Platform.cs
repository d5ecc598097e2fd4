/*
 * Base for the platform variants. It reads the shared settings from a JSON config, and between
 * Init and Uninit it relays AuthController login results and PayController order results to its
 * own callback properties. Init also hands the platform id and the app unique id to the Android
 * native object, and each successful LiveController request refreshes the native report URL.
 * Subclasses supply the login, authentication, order and binding calls, and can extend
 * DoAddPayOrder and DoConfirmPayOrder to add steps after the callbacks fire.
 */
using System;

using Newtonsoft.Json.Linq;

using UnityEngine;
using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    public abstract class Platform : IPlatform
    {
        public abstract int Login(AccountType accountType, string account = "", string password = "");
        public abstract int AuthenticateRealName(string name = "", string idCard = "");
        public abstract int AddPayOrder(string defineName);
        public abstract int BindThird(AccountType accountType);
        public abstract int UnbindThird(AccountType accountType);

        /// <summary>
        /// Callbacks that callers assign directly; each receives this platform and an error code.
        /// </summary>
        public Action<IPlatform, int> OnLogin { get; set; }
        public Action<IPlatform, int> OnBindThird { get; set; }
        public Action<IPlatform, int> OnUnbindThird { get; set; }
        public Action<IPlatform, int, string> OnAddPayOrder { get; set; }
        public Action<IPlatform, int> OnConfirmPayOrder { get; set; }

        public int Id { get; }

        public bool IsThirdLogin { get; }
        public bool EnabledThirdGuest { get; }
        public string LoginView { get; }

        /// <summary>
        /// The account type is not stored here: it is read from and written to the AuthController
        /// singleton, so every platform instance shares it.
        /// </summary>
        public AccountType AccountType { get => Singleton<AuthController>.Instance.AccountType; protected set => Singleton<AuthController>.Instance.SetAccountType(value); }

        public AccountType[] BindableThirdAccountTypes { get; }

        /// <summary>
        /// True only when third-party guests are enabled in the config and the current account type
        /// is Sys.
        /// </summary>
        public bool IsThirdGuest => CheckIsThirdGuest(AccountType);

        public virtual string AccountName => Singleton<AuthController>.Instance.Account;

        /// <summary>
        /// Each key is read with no fallback, so the config must provide IsThirdLogin,
        /// EnabledThirdGuest, LoginView and BindableThirdAccountTypes.
        /// </summary>
        public Platform(int id, JObject config)
        {
            Id = id;
            IsThirdLogin = (bool)config["IsThirdLogin"];
            EnabledThirdGuest = (bool)config["EnabledThirdGuest"];
            LoginView = (string)config["LoginView"];
            BindableThirdAccountTypes = config["BindableThirdAccountTypes"].ToObject<AccountType[]>();
        }

        /// <summary>
        /// The native ids are set before any subscription. Each += here is matched in Uninit;
        /// calling Init twice without Uninit subscribes every handler twice, and each controller
        /// event is then relayed twice.
        /// </summary>
        public virtual void Init()
        {
            NativeSetPlatformId(Id);
            NativeSetAppUniqueId(AppUniqueId.Value);

            Singleton<LiveController>.Instance.OnRequestSuccess += RequestSuccess;

            Singleton<AuthController>.Instance.OnLogin += Login;

            Singleton<PayController>.Instance.OnAddPayOrder += AddPayOrder;
            Singleton<PayController>.Instance.OnConfirmPayOrder += ConfirmPayOrder;
        }

        public virtual void Uninit()
        {
            Singleton<LiveController>.Instance.OnRequestSuccess -= RequestSuccess;

            Singleton<AuthController>.Instance.OnLogin -= Login;

            Singleton<PayController>.Instance.OnAddPayOrder -= AddPayOrder;
            Singleton<PayController>.Instance.OnConfirmPayOrder -= ConfirmPayOrder;
        }

        /// <summary>
        /// 上报玩家操作
        /// </summary>
        public virtual void ReportOperation(PlatformReportOperationReason reason)
        {
        }

        /// <summary>
        /// For example, with EnabledThirdGuest true, AccountType.Sys gives true and any other type
        /// gives false; with EnabledThirdGuest false, the result is false for every type.
        /// </summary>
        protected bool CheckIsThirdGuest(AccountType accountType)
        {
            return EnabledThirdGuest && accountType == AccountType.Sys;
        }

        /// <summary>
        /// rawResult is not passed to the OnAddPayOrder callback; it is there for overrides that
        /// act on the created order, such as confirming it.
        /// </summary>
        protected virtual void DoAddPayOrder(int errorCode, string defineName, string rawResult)
        {
            OnAddPayOrder?.Invoke(this, errorCode, defineName);
        }

        protected virtual void DoConfirmPayOrder(int errorCode)
        {
            OnConfirmPayOrder?.Invoke(this, errorCode);
        }

        /// <summary>
        /// Runs on each successful LiveController request, so the native side gets the report URL
        /// from the latest client config.
        /// </summary>
        private void RequestSuccess(LiveController sender)
        {
            NativeSetReportOperationUrl(Singleton<LiveController>.Instance.ClientConfig.ReportOperationUrl);
        }

        private void Login(AuthController sender, int errorCode)
        {
            OnLogin?.Invoke(this, errorCode);
        }

        private void AddPayOrder(PayController sender, int errorCode, string defineName, string rawResult)
        {
            DoAddPayOrder(errorCode, defineName, rawResult);
        }

        private void ConfirmPayOrder(PayController sender, int errorCode)
        {
            DoConfirmPayOrder(errorCode);
        }

        private void NativeSetReportOperationUrl(string reportOperationUrl)
        {
            // The Java object exists only on an Android device, so the native setters do nothing
            // in the editor or on another platform.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidNative.Instance.JavaObject.Call("setReportOperationUrl", reportOperationUrl);
            }
        }

        private void NativeSetPlatformId(int platformId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidNative.Instance.JavaObject.Call("setPlatformId", platformId);
            }
        }

        private void NativeSetAppUniqueId(string appUniqueId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidNative.Instance.JavaObject.Call("setAppUniqueId", appUniqueId);
            }
        }
    }
}
