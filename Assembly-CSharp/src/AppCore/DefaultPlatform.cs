/*
 * Platform with no store step of its own: login and real-name authentication go straight to
 * AuthController, and a successfully created pay order is confirmed at once by passing its raw
 * result back to PayController. Init and Uninit only run the base subscriptions. Login reports a
 * non-zero immediate code to OnLogin itself, while later outcomes arrive through the base class
 * handler.
 */
using Newtonsoft.Json.Linq;

using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    [Platform]
    public class DefaultPlatform : Platform
    {
        public DefaultPlatform(int id, JObject config)
            : base(id, config)
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        public override int Login(AccountType accountType, string account, string password)
        {
            int errorCode = Singleton<AuthController>.Instance.Login(accountType, account, password, CheckIsThirdGuest(accountType), string.Empty);
            if (errorCode != 0)
            {
                OnLogin?.Invoke(this, errorCode);
            }

            return errorCode;
        }

        public override int AuthenticateRealName(string name = "", string idCard = "")
        {
            // When the client config enables quiet authentication, the stored account name
            // replaces both the name and the ID card.
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledQuietAuthenticateRealName)
            {
                name = Singleton<AuthController>.Instance.Account;
                idCard = Singleton<AuthController>.Instance.Account;
            }

            return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
        }

        public override int AddPayOrder(string defineName)
        {
            return Singleton<PayController>.Instance.AddPayOrder(defineName, string.Empty);
        }

        public override int BindThird(AccountType accountType)
        {
            // Third-party binding returns the constant 4 and sends no request.
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }

        protected override void DoAddPayOrder(int errorCode, string defineName, string rawResult)
        {
            // After listeners have been told of the order, a zero error code confirms it with the
            // order's raw result rather than a store receipt.
            base.DoAddPayOrder(errorCode, defineName, rawResult);

            if (errorCode == 0)
            {
                Singleton<PayController>.Instance.ConfirmPayOrder(rawResult);
            }
        }
    }
}
