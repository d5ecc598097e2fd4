/*
 * Server-side contract for one WebSocket client. Text frames arrive as strings through
 * OnReceiveText and binary frames arrive as byte segments through OnReceiveBinary, while replies
 * go out through the matching Send overloads. RemoteRealIp is kept apart from RemoteEndPoint, the
 * socket's actual peer.
 */
using System;
using System.Net;

namespace Network
{
    public interface IWebSocketConnection
    {
        string RemoteRealIp { get; }            // 远方的真实IP，一般无法真正可靠使用
        IPEndPoint RemoteEndPoint { get; }      // 远方端点，client的端口
        IPEndPoint LocalEndPoint { get; }       // 本地端点，server的端口

        Action<IWebSocketConnection, string> OnReceiveText { get; set; }         // 接受数据
        Action<IWebSocketConnection, ArraySegment<byte>> OnReceiveBinary { get; set; }         // 接受数据
        Action<IWebSocketConnection> OnDisconnected { get; set; }  // 取消连接

        bool Connected { get; }    // 是否与客户端连接上了

        void Disconnect();          // 主动断开连接
        bool Send(string message);      // 数据发送，需自己保持数据有效性
        bool Send(ArraySegment<byte> message);      // 数据发送，需自己保持数据有效性
        bool Send(ref ArraySegment<byte> message);      // 数据发送，需自己保持数据有效性
    }
}
