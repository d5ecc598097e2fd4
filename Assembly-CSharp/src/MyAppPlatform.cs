/*
 * Platform entry for the TaoTaoDev id, declared through the Platform attribute with third-party
 * login off, quiet real-name check on and guest registration allowed. Login ignores the type and
 * passes the account and password to AuthController with an empty third argument.
 * AuthenticateRealName returns 4 on every call without reading its arguments.
 */
using Common;
using AppCore;
using AppCore.Controllers;
using Models;
using Newtonsoft.Json.Linq;

[Platform(Id = (int)PlatformType.TaoTaoDev, IsThirdLogin = false, IsQuietAuthenticateRealName = true, EnabledGuestRegist = true)]
public class MyAppPlatform : IPlatform
{
    public int Id { get; set; }

    public bool IsThirdLogin { get; set; }

    public bool IsQuietAuthenticateRealName { get; set; }

    public bool EnabledGuestRegist { get; set; }

    public void Init()
    {
    }

    public void Uninit()
    {
    }

    public int Login(int type, string account, string password)
    {
        return Singleton<AuthController>.Instance.Login(account, password, "");
    }

    public int AuthenticateRealName(string name = "", string idCard = "")
    {
        return 4;
    }

    private void NotifyLogin(JToken param)
    {
    }

    private class LoginParam
    {
        public int Type { get; set; }

        public bool Success { get; set; }

        public string OpenId { get; set; }

        public string AccessToken { get; set; }
    }
}
