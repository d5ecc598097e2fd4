using AppCore;

/// <summary>
/// 头条本地通道，由游戏实现，用于和本地进行打点上报
/// </summary>
public interface ITouTiaoPlatform : IPlatform
{
    #region Event register
    /// <summary>
    /// 打点上报注册事件，用于上报注册账户之后的相关逻辑
    /// </summary>
    /// <param name="method">注册账户所用的方式，demo 使用 微信 作为demo上报</param>
    /// <param name="isSuccess">注册结果</param>
    void ReportEventRegister(string method, bool isSuccess);

    #endregion

    #region Event purchase

    /// <summary>
    /// 打点上报购买事件，用于用户购买信息的上报
    /// </summary>
    /// <param name="contentType">广告上报购买的物品类型 参照: 常数定义</param>
    /// <param name="contentName">广告上报购买物品的名称</param>
    /// <param name="contentId">上报广告物品id</param>
    /// <param name="contentNumber">上报广告物品数量</param>
    /// <param name="paymentChannel">上报广告物品购买渠道, 例如 微信 QQ 付宝 银联</param>
    /// <param name="currency">游戏内的虚拟货币单位</param>
    /// <param name="isSuccess">广告上报购买物品成功与否</param>
    /// <param name="currencyAmount">上报此次购买行为总共花了多少钱</param>
    void ReportEventPurchase(string contentType,
                             string contentName,
                             string contentId,
                             int contentNumber,
                             string paymentChannel,
                             string currency,
                             bool isSuccess,
                             int currencyAmount);

    #endregion

    #region Event access channel

    /// <summary>
    /// 打点上报游戏账户相关事件，用于对用户账户的分析
    /// </summary>
    /// <param name="accountType">游戏账户使用的注册渠道的上报， 例如微信 或QQ, demo 使用 微信 进行上报</param>
    /// <param name="isSuccess">游戏账户注册行为是否成功</param>
    void ReportEventAccessAccount(string accountType, bool isSuccess);

    /// <summary>
    /// 打点上报支付行为, 用于游戏支付行为的上报
    /// </summary>
    /// <param name="paymentChannel">支付渠道， 例如 bytedance</param>
    /// <param name="isSuccess">支付行为是否成功</param>
    void ReportEventAccessPaymentChannel(string paymentChannel, bool isSuccess);

    #endregion

    #region Event
    /// <summary>
    /// 广告事件入口统计【添加到购物车】，同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="contentType">参考行为常数</param>
    /// <param name="contentName">行为名称。例如："动作套装"</param>
    /// <param name="contentId">行为ID。例如："action5565"</param>
    /// <param name="contentNumber">行为数量，number类型。例如：1</param>
    /// <param name="isSuccess">统计行为是否成功。例如：true</param>
    void ReportEventAddCart(string contentType,
                            string contentName,
                            string contentId,
                            int contentNumber,
                            bool isSuccess);

    /// <summary>
    /// 广告事件入口统计 【添加到收藏夹】，同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="contentType">参考行为常数</param>
    /// <param name="contentName">行为名称。例如："动作套装"</param>
    /// <param name="contentId">行为ID。例如："action5565"</param>
    /// <param name="contentNumber">行为数量，number类型。例如：1</param>
    /// <param name="isSuccess">统计行为是否成功。例如：true</param>
    void ReportEventAddToFavorite(string contentType,
                                  string contentName,
                                  string contentId,
                                  int contentNumber,
                                  bool isSuccess);

    /// <summary>
    /// 广告事件入口统计 【结算】，同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="contentType">参考行为常数</param>
    /// <param name="contentName">行为名称。例如："动作套装"</param>
    /// <param name="contentId">行为ID。例如："action5565"</param>
    /// <param name="contentNumber">行为数量，number类型。例如：1</param>
    /// <param name="virtualCurrency">虚拟货币。例如：宝石</param>
    /// <param name="currency">人民币</param>
    /// <param name="isSuccess">统计行为是否成功。例如：true</param>
    /// <param name="currencyAmount">成交价格数量，number类型。例如：18</param>
    void ReportEventCheckOut(string contentType,
                             string contentName,
                             string contentId,
                             int contentNumber,
                             bool isVirtualCurrency,
                             string virtualCurrency,
                             string currency,
                             bool isSuccess,
                             int currencyAmount);

    /// <summary>
    /// 游戏角色信息统计，激活角色，同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="gameRoleId">游戏内角色的唯一标记ID（结合sysInfo）</param>
    void ReportEventCreateGameRole(string gameRoleId);

    /// <summary>
    /// 游戏账户注册事件及方式，
    ///例如：游戏账户使用邮箱 xxx@gmail.com 注册，method 传 email
    ///例如：游戏账户使用QQ xxxx 注册，method 传 QQ
    ///游戏要确保传的是游戏账户的注册方式，例如QQ登陆，但是游戏账户却用的微信账户注册，这种情况不需要上报
    ///同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="method">参照常数文件</param>
    /// <param name="isSuccess">参照常数文件</param>
    void ReportEventLogin(string method, bool isSuccess);

    /// <summary>
    /// 用户等级，
    /// 1. 等级类游戏等级升级时候均使用这个事件进行上报，例如玩具堆放游戏，游戏等级从 1 到 5，那么最终需要上报的等级为 5
    /// 2. 无等级游戏，也可以用这个事件作为统计，此时，玩家上拉刷新时可以作为一个有效事件进行统计、
    /// 3. 同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="level">等级</param>
    void ReportEventUpdateLevel(int level);

    /// <summary>
    /// 任务的统计事件, 游戏任务事件统 计，该事件上报的字段非常丰富，请注意对齐游戏任务系统相关参数
    /// 同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="questId">游戏任务唯一 ID</param>
    /// <param name="questType">任务类型</param>
    /// <param name="questName">游戏任务名称</param>
    /// <param name="questNo">游戏任务编号</param>
    /// <param name="isSuccess">游戏任务是否成功 同时也需要云端打开此事件角权限才会生效（无此事件可以不作上报）</param>
    /// <param name="description">游戏建议信息记录，记录描述游戏的角色升级、结束、失败原因 等时间</param>
    void ReportEventQuest(string questId,
                          string questType,
                          string questName,
                          int questNo,
                          bool isSuccess,
                          string description);

    /// <summary>
    /// 页面访问事件。
    /// 产品注：国内游戏可以用这个来进行统计，例如：游戏首页，活动页等。同时也需要云端打开此事件角权限才 会生效（无此事件可以不作上报）
    /// </summary>
    /// <param name="contentType">产品行为类型。例如："page_detail"</param>
    /// <param name="contentName">活动入口的名称，字符串型。例如游戏首页："index"    活动页："activity"  </param>
    /// <param name="contentId">页面ID。例如："p3031"</param>
    void ReportEventViewContent(string contentType,
                                string contentName,
                                string contentId);

    #endregion
}
