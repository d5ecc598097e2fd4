/*
 * Contract for a message-level client. It connects by URL rather than by host and port, sends
 * either struct messages or prebuilt byte packages, and reports each incoming NetPackage through
 * OnHandlePackage. Disposing it releases the client.
 */
using System;
using Common;

namespace Network
{
    public interface INetClientService : IDisposable
    {
        bool Connected { get;  }    // 是否与服务器连接上了

        Action<INetClientService> OnConnected { get; set; }     // 连接上
        Action<INetClientService> OnDisconnected { get; set; }  // 取消连接
        Action<INetClientService, NetPackage> OnHandlePackage { get; set; }       // 接受数据

        void Connect(string url);   // 连接server
        void Disconnect();          // 主动断开连接
        bool Send<T>(T message) where T : struct;              // 数据发送，需自己保持数据有效性
        bool Send<T>(ref T message) where T : struct;              // 数据发送，需自己保持数据有效性
        bool Send(ArraySegment<byte> package);      // 数据发送，需自己保持数据有效性
        bool Send(ref ArraySegment<byte> package);      // 数据发送，需自己保持数据有效性
    }
}
