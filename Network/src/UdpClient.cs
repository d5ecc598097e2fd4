using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Network
{
    /// <summary>
    /// A connected UDP socket for KcpNetClient. Dispose makes a pending receive fault, which is
    /// how a receive is cancelled.
    /// </summary>
    public class UdpClient : IDisposable
    {
        private Socket _socket;

        public IPEndPoint RemoteEndPoint => _socket?.RemoteEndPoint as IPEndPoint;
        public IPEndPoint LocalEndPoint => _socket?.LocalEndPoint as IPEndPoint;

        /// <summary>
        /// Resolves host and connects to its first address.
        /// </summary>
        public async Task ConnectAsync(string host, int port, CancellationToken cancellationToken)
        {
            var addresses = await Dns.GetHostAddressesAsync(host);
            cancellationToken.ThrowIfCancellationRequested();

            var address = addresses[0];
            _socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _socket.DisableCloseConnectionException();
            await _socket.ConnectAsync(new IPEndPoint(address, port));
        }

        public Task<int> SendAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return _socket.SendAsync(new ArraySegment<byte>(buffer, offset, count), SocketFlags.None);
        }

        /// <summary>
        /// Gives the length of the datagram received.
        /// </summary>
        public Task<int> ReceiveAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return _socket.ReceiveAsync(new ArraySegment<byte>(buffer, offset, count), SocketFlags.None);
        }

        public void Dispose()
        {
            _socket?.Dispose();
        }
    }
}
