/// <summary>
/// 头条打点事件常量
/// </summary>
public static class TouTiaoReportConsts
{

    #region Event register
    /// <summary>
    /// 注册游戏账户的方式，demo 使用微信作为注册账户方式进行上报
    /// 游戏要确保传的是游戏账户的注册方式，例如QQ登陆，但是游戏账户却用的微信账户注册，这种情况不需要上报
    /// </summary>
    public const string RegisterMethod = "wechat";

    #endregion

}
