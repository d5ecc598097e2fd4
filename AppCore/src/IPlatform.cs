/*
 * Abstracts an account and payment platform: login, third-party binding, real-name checks and pay
 * orders are started by methods returning an int, and results come back through the On* callbacks.
 * Every callback receives the platform and an int; OnAddPayOrder also receives a string.
 */
using System;
using Models;
using UnityEngine;

namespace AppCore
{
    public interface IPlatform
    {
        /// <summary>
        /// These callbacks are settable properties, not events, so plain assignment replaces any
        /// handler already set.
        /// </summary>
        Action<IPlatform, int> OnLogin { get; set; }
        Action<IPlatform, int> OnBindThird { get; set; }
        Action<IPlatform, int> OnUnbindThird { get; set; }
        Action<IPlatform, int, string> OnAddPayOrder { get; set; }
        Action<IPlatform, int> OnConfirmPayOrder { get; set; }

        int Id { get; }
        bool IsThirdLogin { get; }
        bool EnabledThirdGuest { get; }
        string LoginView { get; }
        AccountType AccountType { get; }
        AccountType[] BindableThirdAccountTypes { get; }
        string AccountName { get; }
        bool IsThirdGuest { get; }

        void Init();
        void Uninit();
        /// <summary>
        /// Account and password default to empty strings, so callers may pass only the account
        /// type.
        /// </summary>
        int Login(AccountType accountType, string account = "", string password = "");
        /// <summary>
        /// Name and identity card also default to empty strings.
        /// </summary>
        int AuthenticateRealName(string name = "", string idCard = "");
        int AddPayOrder(string defineName);
        int BindThird(AccountType accountType);
        int UnbindThird(AccountType accountType);
        void ReportOperation(PlatformReportOperationReason reason);
    }
}
