namespace Live.Models
{
    /// <summary>
    /// 游戏服务器信息
    /// </summary>
    public class GameServer
    {
        /// <summary>
        /// 服务器名称，进入游戏时按名称选择
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// 服务器地址，如 kcp://host:port
        /// </summary>
        public string? Url { get; set; }
    }
}
