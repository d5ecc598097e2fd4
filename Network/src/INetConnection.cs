/*
 * Server-side view of one accepted client. The owner sets OnReceive and OnDisconnected, then uses
 * Send or Disconnect while Connected holds.
 */
using System;
using System.Net;

namespace Network
{
    public interface INetConnection
    {
        IPEndPoint RemoteEndPoint { get; }      // 远方端点，client的端口
        IPEndPoint LocalEndPoint { get; }       // 本地端点，server的端口

        Action<INetConnection, System.ArraySegment<byte>> OnReceive { get; set; }         // 接受数据
        Action<INetConnection> OnDisconnected { get; set; }  // 取消连接

        bool Connected { get; }    // 是否与客户端连接上了

        void Disconnect();          // 主动断开连接
        bool Send(System.ArraySegment<byte> buffer);      // 数据发送，需自己保持数据有效性
        bool Send(ref System.ArraySegment<byte> buffer);      // 数据发送，需自己保持数据有效性
    }
}
