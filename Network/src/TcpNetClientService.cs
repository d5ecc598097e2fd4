/*
 * Adapts TcpNetClient to NetClientService. The connect, disconnect and send overrides forward to
 * the client, and the client's connect, disconnect and receive events are routed to the base
 * class's notify and package-handling methods.
 */
using System;

namespace Network
{
    public class TcpNetClientService : NetClientService
    {
        private INetClient _client;

        public override bool Connected => _client.Connected;

        public TcpNetClientService()
        {
            _client = new TcpNetClient();
            _client.OnConnected += ClientConnected;
            _client.OnDisconnected += ClientDisconnected;
            _client.OnReceive += ClientReceive;
        }

        /// <summary>
        /// Unhooks the handlers so later client events no longer reach this service, then drops the
        /// client. Disconnect is not called here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_client != null)
            {
                _client.OnConnected -= ClientConnected;
                _client.OnDisconnected -= ClientDisconnected;
                _client.OnReceive -= ClientReceive;
                _client = null;
            }
        }

        protected override void DoConnect(string url)
        {
            if (_client != null)
            {
                var uri = new Uri(url);
                _client.Connect(uri.Host, uri.Port);
            }
        }

        protected override void DoDisconnect()
        {
            if (_client != null)
            {
                _client.Disconnect();
            }
        }

        protected override bool DoSend(ref ArraySegment<byte> buffer)
        {
            if (_client != null)
            {
                return _client.Send(ref buffer);
            }

            return false;
        }

        private void ClientConnected(INetClient sender)
        {
            NotifyConnected();
        }

        private void ClientDisconnected(INetClient sender)
        {
            NotifyDisconnected();
        }

        private void ClientReceive(INetClient sender, ArraySegment<byte> buffer)
        {
            // The buffer is a pooled array returned after this call, so HandlePackage must not
            // keep it.
            HandlePackage(ref buffer);
        }
    }
}
