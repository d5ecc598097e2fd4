/*
 * Contract for a client-side raw byte connection. Callers assign the three callbacks, call Connect
 * with a host and port, then Send byte segments, and incoming data arrives as segments through
 * OnReceive until Disconnect ends it.
 */
using Common;
using System;
using System.Net;

namespace Network
{
    public interface INetClient
    {
        bool Connected { get; }                 // 是否与服务器连接上了
        IPEndPoint RemoteEndPoint { get; }      // 远方端点，server的端口
        IPEndPoint LocalEndPoint { get; }       // 本地端点，client的端口

        Action<INetClient> OnConnected { get; set; } // 连接上
        Action<INetClient> OnDisconnected { get; set; }  // 取消连接
        Action<INetClient, ArraySegment<byte>> OnReceive { get; set; }         // 接受数据

        void Connect(string host, int port);   // 连接server
        void Disconnect();                      // 主动断开连接
        bool Send(ArraySegment<byte> buffer);      // 数据发送，需自己保持数据有效性
        bool Send(ref ArraySegment<byte> buffer);      // 数据发送，需自己保持数据有效性
    }
}
