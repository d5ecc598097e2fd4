/*
 * Contract for a named, typed network service. It delivers incoming NetPackage values through
 * OnHandlePackage and sends struct messages or raw packages. The struct overloads take a userId
 * that defaults to 0.
 */
using Common;
using System;
using System.Net;

namespace Network
{
    public interface INetService : IDisposable
    {
        string Name { get; }            // 网络服务的名称
        int Type { get; }               // 网络服务的类型
        bool IsReady { get; }                         // 是否准备好了
        IPEndPoint RemoteEndPoint { get; }
        IPEndPoint LocalEndPoint { get; }
        Action<INetService, NetPackage> OnHandlePackage { get; set; }       // 接受数据
        bool Send<T>(T message, int userId = 0) where T : struct;              // 数据发送，需自己保持数据有效性
        bool Send<T>(ref T message, int userId = 0) where T : struct;              // 数据发送，需自己保持数据有效性
        bool Send(ArraySegment<byte> package);      // 数据发送，需自己保持数据有效性
        bool Send(ref ArraySegment<byte> package);      // 数据发送，需自己保持数据有效性
    }
}
