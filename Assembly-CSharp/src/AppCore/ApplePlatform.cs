/*
 * Platform for Apple devices that adds a native in-app payment step to the shared login and order
 * flow. Init subscribes to the IOSNative pay events after base.Init, and Uninit removes them
 * before base.Uninit. A purchase takes three steps: AddPayOrder asks PayController for an order,
 * DoAddPayOrder starts the native payment for the goods' PayId once the order succeeds, and
 * PaySuccess passes the receipt to PayController for confirmation, whose result reaches
 * OnConfirmPayOrder through the base class.
 */
using Newtonsoft.Json.Linq;

using UnityEngine;
using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    [Platform]
    public class ApplePlatform : Platform
    {
        public ApplePlatform(int id, JObject config)
            : base(id, config)
        {
        }

        public override void Init()
        {
            base.Init();
            
            IOSNative.Instance.OnPaySuccess += PaySuccess;
            IOSNative.Instance.OnPayFail += PayFail;
        }

        public override void Uninit()
        {
            IOSNative.Instance.OnPaySuccess -= PaySuccess;
            IOSNative.Instance.OnPayFail -= PayFail;
            base.Uninit();
        }

        public override int Login(AccountType accountType, string account, string password)
        {
            // A non-zero code returned at once is passed to OnLogin here; other outcomes reach
            // OnLogin through the AuthController.OnLogin handler that the base class subscribes.
            int errorCode = Singleton<AuthController>.Instance.Login(accountType, account, password, CheckIsThirdGuest(accountType), string.Empty);
            if (errorCode != 0)
            {
                OnLogin?.Invoke(this, errorCode);
            }

            return errorCode;
        }

        public override int AuthenticateRealName(string name = "", string idCard = "")
        {
            // With quiet authentication on, the caller's values are replaced and the account name
            // is sent as both name and ID card.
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
            // Both bind calls return the constant 4 and make no request.
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }

        protected override void DoAddPayOrder(int errorCode, string defineName, string rawResult)
        {
            // The base call comes first, so OnAddPayOrder listeners hear of the order before the
            // native payment starts.
            base.DoAddPayOrder(errorCode, defineName, rawResult);

            if (errorCode == 0)
            {
                GoodsDefine def = Singleton<DefineManager>.Instance.GetDefine<GoodsDefine>(defineName);
                IOSNative.Instance.Pay(def.PayId);
            }
        }

        private void PaySuccess(IOSNative sender, string receipt)
        {
            Singleton<PayController>.Instance.ConfirmPayOrder(receipt);
        }

        private void PayFail(IOSNative sender)
        {
        }
    }
}
