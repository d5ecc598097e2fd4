/*
 * Platform that sends login, real-name authentication and pay-order creation straight to the
 * shared controllers, with no store or confirmation step of its own. Unlike the Default and Apple
 * platforms, AuthenticateRealName ignores the quiet-authentication setting and sends the caller's
 * name and ID card unchanged.
 */
using Newtonsoft.Json.Linq;

using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    [Platform]
    public class PressPlatform : Platform
    {
        public PressPlatform(int id, JObject config)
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
            // An immediate non-zero code is sent to OnLogin here; later results arrive through the
            // base class handler.
            int errorCode = Singleton<AuthController>.Instance.Login(accountType, account, password, CheckIsThirdGuest(accountType), string.Empty);
            if (errorCode != 0)
            {
                OnLogin?.Invoke(this, errorCode);
            }

            return errorCode;
        }

        public override int AuthenticateRealName(string name = "", string idCard = "")
        {
            return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
        }

        public override int AddPayOrder(string defineName)
        {
            return Singleton<PayController>.Instance.AddPayOrder(defineName, string.Empty);
        }

        public override int BindThird(AccountType accountType)
        {
            // Binding returns the constant 4 and requests nothing.
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }
    }
}
