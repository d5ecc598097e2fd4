/*
 * Adapts KcpNetClient to the NetClientService base class. Connect, disconnect and send calls go to
 * one client created in the constructor. The client's events come back through NotifyConnected,
 * NotifyDisconnected and HandlePackage.
 */
using System;

namespace Network
{
    public class KcpNetClientService : NetClientService
    {
        private INetClient _client;

        public override bool Connected => _client.Connected;

        public KcpNetClientService()
        {
            _client = new KcpNetClient();
            _client.OnConnected += ClientConnected;
            _client.OnDisconnected += ClientDisconnected;
            _client.OnReceive += ClientReceive;
        }

        public override void Dispose()
        {
            base.Dispose();

            // Unsubscribes before dropping the client; afterwards the Do methods do nothing or
            // return false.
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
            if(_client != null)
            {
                Uri uri = new Uri(url);
                _client.Connect(uri.Host, uri.Port);
            }
        }

        protected override void DoDisconnect()
        {
            _client?.Disconnect();
        }

        protected override bool DoSend(ref ArraySegment<byte> buffer)
        {
            return _client != null && _client.Send(ref buffer);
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
            // The buffer is the pooled one from DoReceive and is valid only until this call
            // returns.
            HandlePackage(ref buffer);
        }
    }
}
