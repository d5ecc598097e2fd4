/*
 * Wraps one datagram socket for the server side. Bind must run first, since SendAsync,
 * ReceiveAsync and LocalEndPoint all read the socket it creates, and LocalEndPoint is null until
 * then. ReceiveAsync fills the caller's buffer and reports the byte count and the sender, which
 * SendAsync can take to answer that sender. Dispose closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Network
{
    /// <summary>
    /// A bound UDP socket for KcpNetServer that receives from and sends to any endpoint.
    /// </summary>
    public class UdpServer : IDisposable
    {
        public struct ReceiveResult
        {
            public int Size;
            public IPEndPoint RemoteEndPoint;
        }

        private Socket _socket;

        public IPEndPoint LocalEndPoint => _socket?.LocalEndPoint as IPEndPoint;

        /// <summary>
        /// host must be an IP address; port 0 takes a free port.
        /// </summary>
        public void Bind(string host, int port)
        {
            // IPAddress.Parse throws FormatException for a host name, so no DNS lookup happens
            // here.
            var address = IPAddress.Parse(host);
            _socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _socket.DisableCloseConnectionException();
            _socket.Bind(new IPEndPoint(address, port));
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int count, IPEndPoint remoteEndPoint, CancellationToken cancellationToken)
        {
            // A token already cancelled throws before sending; after that the token is not passed
            // on, so it cannot stop a send in progress.
            cancellationToken.ThrowIfCancellationRequested();
            return _socket.SendToAsync(new ArraySegment<byte>(buffer, offset, count), SocketFlags.None, remoteEndPoint);
        }

        public async Task<ReceiveResult> ReceiveAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // ReceiveFromAsync needs an endpoint of the socket's address family as a template; the
            // wildcard endpoint is replaced by the real sender in the result.
            var any = new IPEndPoint(_socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            var result = await _socket.ReceiveFromAsync(new ArraySegment<byte>(buffer, offset, count), SocketFlags.None, any);
            return new ReceiveResult { Size = result.ReceivedBytes, RemoteEndPoint = (IPEndPoint)result.RemoteEndPoint };
        }

        public void Dispose()
        {
            _socket?.Dispose();
        }
    }
}
