/*
 * Platform that logs in with the launch parameters held by QQGameHallOpenParams instead of user
 * input. Init runs base.Init, then QQGameHallOpenParams.Init, then QQGameHall.Init with ProcPara.
 * Uninit shuts QQGameHall down before the base unsubscribes. Login and AuthenticateRealName read
 * Id and Key, so they rely on Init having filled the open parameters.
 */
using Newtonsoft.Json.Linq;

using IGG.SDK;

using Common;
using Models;
using AppCore.Controllers;

namespace AppCore
{
    [Platform]
    public class QQGameHallPlatform : Platform
    {
        public QQGameHallPlatform(int id, JObject config)
            : base(id, config)
        {
        }

        public override void Init()
        {
            base.Init();
            QQGameHallOpenParams.Init();
            QQGameHall.Init(QQGameHallOpenParams.ProcPara);
        }

        public override void Uninit()
        {
            QQGameHall.Uninit();
            base.Uninit();
        }

        public override int Login(AccountType accountType, string account, string password)
        {
            // The account and password arguments are ignored: the open parameter Id is the
            // account, the password is empty, and Key goes in the last argument.
            int errorCode = Singleton<AuthController>.Instance.Login(accountType, QQGameHallOpenParams.Id, string.Empty, CheckIsThirdGuest(accountType), QQGameHallOpenParams.Key);
            if (errorCode != 0)
            {
                OnLogin?.Invoke(this, errorCode);
            }

            return errorCode;
        }

        public override int AuthenticateRealName(string name = "", string idCard = "")
        {
            if (Singleton<LiveController>.Instance.ClientConfig.EnabledQuietAuthenticateRealName)
            {
                // Under quiet authentication, Id and Key stand in for the name and the ID card.
                name = QQGameHallOpenParams.Id;
                idCard = QQGameHallOpenParams.Key;
            }

            return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
        }

        public override int AddPayOrder(string defineName)
        {
            return Singleton<PayController>.Instance.AddPayOrder(defineName, string.Empty);
        }

        public override int BindThird(AccountType accountType)
        {
            return 4;
        }

        public override int UnbindThird(AccountType accountType)
        {
            return 4;
        }
    }
}
