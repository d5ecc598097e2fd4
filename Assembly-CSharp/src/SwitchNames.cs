public enum SwitchNames
{
    /// <summary>
    /// None is 0, the default. Every switch has an explicit number, so reordering members keeps the
    /// values.
    /// </summary>
    None=0,
    /// <summary>
    /// 分享按钮（主界面)
    /// </summary>
    InviteFriendBtn=1,
    /// <summary>
    /// 分享按钮（绑定界面)
    /// </summary>
    ShareBtn=2,
    /// <summary>
    /// 商店页签钻石按钮
    /// </summary>
    ShopDiamonTog=3,
    /// <summary>
    /// VIP续费按钮
    /// </summary>
    VIPRenewBtn=4,
    /// <summary>
    /// VIP首充按钮
    /// </summary>
    VIPFirstPayBtn=5,
    /// <summary>
    /// VIP购买按钮（钻石购买）
    /// </summary>
    VIPBuyBtn=6,
    /// <summary>
    /// 强更公告
    /// </summary>
    ForceGameNotice=7,
    /// <summary>
    /// Always on: SwitchButtonMask.Check answers true without asking the client config.
    /// </summary>
    switch_twk_xdc3=8,
}
