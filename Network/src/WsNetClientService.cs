/*
 * Adapts WsNetClient to the NetClientService base class. Connect, disconnect and send requests
 * from the base go to the client. The client's connected, disconnected and binary callbacks come
 * back through NotifyConnected, NotifyDisconnected and HandlePackage. No text handler is attached,
 * so text messages from the server are dropped.
 */
using System;
using System.Net.WebSockets;

namespace Network
{
    public class WsNetClientService : NetClientService
    {
        private IWsNetClient _client;

        public override bool Connected => _client.Connected;

        public WsNetClientService()
        {
            _client = new WsNetClient();
            _client.OnConnected     += ClientConnected;
            _client.OnDisconnected  += ClientDisconnected;
            _client.OnReceiveBinary += ClientReceiveBinary;
        }

        /// <summary>
        /// Unhooks the callbacks and drops the client after the base cleanup. After that, DoConnect
        /// and DoDisconnect do nothing and DoSend returns false, because _client is null.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (_client != null) {
                _client.OnConnected     -= ClientConnected;
                _client.OnDisconnected  -= ClientDisconnected;
                _client.OnReceiveBinary -= ClientReceiveBinary;
                _client = null;
            }
        }

        protected override void DoConnect(string url)
        {
            _client?.Connect(url);
        }

        protected override void DoDisconnect()
        {
            _client?.Disconnect();
        }

        protected override bool DoSend(ref ArraySegment<byte> buffer)
        {
            return _client != null && _client.Send(ref buffer);
        }

        private void ClientConnected(IWsNetClient sender)
        {
            NotifyConnected();
        }

        private void ClientDisconnected(IWsNetClient sender)
        {
            NotifyDisconnected();
        }

        private void ClientReceiveBinary(IWsNetClient sender, ArraySegment<byte> message)
        {
            // The segment is pooled and is reclaimed when this method returns, so HandlePackage
            // must finish with it before returning.
            HandlePackage(ref message);
        }
    }
}
