namespace AppCore
{
    /// <summary>
    /// 运营配置
    /// </summary>
    public class LiveConfig
    {
        /// <summary>
        /// 平台ID
        /// </summary>
        public int PlatformId { get; set; }

        /// <summary>
        /// 基础语言ID
        /// </summary>
        public int LanguageId { get; set; }

        /// <summary>
        /// 域名地址
        /// </summary>
        public string ServerUrl { get; set; }
    }
}
