/*
 * Listening server contract. Start binds a host and port, and each connection that is added or
 * removed is reported through the two callbacks.
 */
using System;
using System.Net;

namespace Network
{
    public interface INetServer
    {
        IPEndPoint LocalEndPoint { get; }  // 本地端点，服务器代理端口

        Action<INetServer, INetConnection> OnAddConnection { get; set; }         // 添加连接
        Action<INetServer, INetConnection> OnRemoveConnection { get; set; }      // 删除连接

        void Start(string host, int port);  // 启动服务
        void Stop();  // 停止服务
    }
}
