namespace Network
{
    /// <summary>
    /// Callbacks are plain delegate properties, so assigning one replaces any handler already set,
    /// while += on the property combines them. Text and binary sends are separate overloads.
    /// </summary>
    public interface IWsNetClient
    {
        /// <summary>
        /// 是否已经连接
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// 连接时的回调
        /// </summary>
        System.Action<IWsNetClient> OnConnected { get; set; }

        /// <summary>
        /// 断开连接时的回调
        /// </summary>
        System.Action<IWsNetClient> OnDisconnected { get; set; }

        /// <summary>
        /// 接收到 string 时的回调
        /// </summary>
        System.Action<IWsNetClient, string> OnReceiveText { get; set; }

        /// <summary>
        /// 接收到 二进制 时的回调
        /// </summary>
        System.Action<IWsNetClient, System.ArraySegment<byte>> OnReceiveBinary { get; set; }

        /// <summary>
        /// 连接工作
        /// </summary>
        /// <param name="url"></param>
        void Connect(string url);

        /// <summary>
        /// 断开
        /// </summary>
        void Disconnect();

        /// <summary>
        /// 发送 WebSocketMessageType.Text 的消息。
        /// </summary>
        bool Send(string message);

        /// <summary>
        /// 发送 WebSocketMessageType.Binary 的消息。
        /// </summary>
        bool Send(ref System.ArraySegment<byte> message);
    }
}
