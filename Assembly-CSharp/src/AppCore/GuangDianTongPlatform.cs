/*
 * Platform that passes login, real-name authentication and pay-order creation straight to the
 * shared controllers. It does not override DoAddPayOrder, so a created order is only announced
 * through OnAddPayOrder and nothing here confirms it. A non-zero code from Login is reported to
 * OnLogin at once; later outcomes arrive through the base class handler.
 */
using Newtonsoft.Json.Linq;

using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    [Platform]
    public class GuangDianTongPlatform : Platform
    {
        public GuangDianTongPlatform(int id, JObject config)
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
            // Quiet authentication swaps in the account name for both the name and the ID card.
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
            // Bind and unbind return the constant 4 and send no request.
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }
    }
}
