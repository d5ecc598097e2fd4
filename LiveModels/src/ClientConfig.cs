using System.Collections.Generic;

namespace Live.Models
{
    /// <summary>
    /// 客户端配置
    /// </summary>
    public class ClientConfig
    {
        #region 系统参数

        /// <summary>
        /// 游戏是否运行
        /// </summary>
        public bool IsRunning { get; set; }

        /// <summary>
        /// 维护时的公告
        /// </summary>
        public string? MaintainNotice { get; set; }

        /// <summary>
        /// 游戏公告Id
        /// </summary>
        public int GameNoticeId { get; set; }

        /// <summary>
        /// 是否总是弹出游戏公告
        /// </summary>
        public bool IsAlwaysShowGameNotice { get; set; }

        /// <summary>
        /// 游戏公告信息
        /// </summary>
        public GameNotice[]? GameNotices { get; set; }

        /// <summary>
        /// 是否开启客户端自更新
        /// </summary>
        public bool EnabledSelfUpgrade { get; set; }

        /// <summary>
        /// 是否开启实名认证
        /// </summary>
        public bool EnabledAuthenticateRealName { get; set; }

        /// <summary>
        /// 游戏中用户实名认证的对话框是否忽略
        /// </summary>
        public bool EnabledQuietAuthenticateRealName { get; set; }

        /// <summary>
        /// 是否开启防沉溺
        /// </summary>
        public bool EnabledAntiAddiction { get; set; }

        /// <summary>
        /// 是否开启检查敏感词
        /// </summary>
        public bool EnabledCheckingIllegalWord { get; set; }

        /// <summary>
        /// 是否开启游客注册
        /// </summary>
        public bool EnabledGuestRegist { get; set; }

        /// <summary>
        /// 是否开启手机号注册
        /// </summary>
        public bool EnabledOnlyMobileRegist { get; set; }

        /// <summary>
        /// 是否开启提前10亿提金开关
        /// </summary>
        public bool EnabledAdvancePresent { get; set; }

        #endregion

        #region 资源参数

        /// <summary>
        /// 客户端资源版本
        /// </summary>
        public string? Version { get; set; }

        /// <summary>
        /// 安装包下载地址
        /// </summary>
        public string? PackageUrl { get; set; }

        /// <summary>
        ///  新资源下载地址
        /// </summary>
        public string? ResourceUrl { get; set; }

        /// <summary>
        /// 视频下载地址
        /// </summary>
        public string? VideoUrl { get; set; }

        /// <summary>
        ///  图片下载地址
        /// </summary> 
        public string? ImageUrl { get; set; }

        /// <summary>
        ///  上传图片地址
        /// </summary> 
        public string? UploadImageUrl { get; set; }

        /// <summary>
        ///  邀请有礼地址
        /// </summary> 
        public string? ShareUrl { get; set; }

        /// <summary>
        ///  客服中心链接 
        /// </summary>
        public string? SurveyUrl { get; set; }

        /// <summary>
        /// 举报运营链接
        /// </summary>
        public string? ReportOperationUrl { get; set; }

        /// <summary>
        /// 游戏QQ群
        /// </summary>
        public string? QQGroup { get; set; }

        /// <summary>
        /// QQ跳转群链接
        /// </summary>
        public string? JoinQQGroupUrl { get; set; }

        /// <summary>
        /// 代理服务器信息
        /// </summary>
        public string[]? AgentUrls { get; set; }

        /// <summary>
        /// 游戏服务器信息
        /// </summary>
        public GameServer[]? GameServers { get; set; }

        #endregion

        #region 控制开关

        /// <summary>
        /// 域名控制开关
        /// </summary>
        public Dictionary<string, bool>? ControlSwitches { get; set; }

        /// <summary>
        /// 根据名称获取开关状态值
        /// </summary>
        /// <param name="key"> 开关名称 </param>
        /// <returns> 获取开关的状态值 </returns>
        public bool GetControlSwitchState(string key)
        {
            // A missing switch map and an unknown switch name both read as off, so callers never
            // need a null check and a server that omits a switch turns that feature off rather
            // than failing. The key must not be null: Dictionary.TryGetValue throws
            // ArgumentNullException on a null key, and that check only runs when ControlSwitches
            // is set.
            if (ControlSwitches != null && ControlSwitches.TryGetValue(key, out bool state))
            {
                // Lookup uses the comparer the dictionary was built with, which is case-sensitive
                // ordinal by default, so "Share" and "share" are separate switches unless the
                // deserializer supplies another comparer.
                return state;
            }

            // Off is the fallback for absent entries, so a switch that should default on has to be
            // sent explicitly as true by the server.
            return false;
        }

        #endregion
    }

    /// <summary>
    /// 游戏公告
    /// </summary>
    public class GameNotice
    {
        /// <summary>
        /// 公告标题, 美化排版
        /// </summary>
        public string? Title { get; set; }


        /// <summary>
        /// 公告内容
        /// </summary>
        public string? Content { get; set; }
    }

    /// <summary>
    /// 代理服务器信息
    /// </summary>
    public class RightAgent
    {
        /// <summary>
        /// 代理服务器名称
        /// </summary>
        public string? Name { get; set; }
    }
}
