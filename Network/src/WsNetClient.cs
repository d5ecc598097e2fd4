/*
 * Runs a client WebSocket connection that hands whole messages to callbacks and pushes outgoing
 * messages through a queue. Connect creates the socket, a fresh cancellation source and an
 * ActionBlock send queue. When the handshake finishes, it either raises OnConnected and starts the
 * receive loop or tears everything down. Send wraps data in pooled buffers and posts them, and
 * SendQueueHandler writes each one and returns its buffer to ByteArrayPool. The receive loop
 * gathers frames in one 4 MiB buffer until a message ends. A close frame, an error or an overflow
 * leads to Disconnect, which cancels, closes, disposes, then raises OnDisconnected.
 */
using System;
using System.Buffers;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public class WsNetClient : IWsNetClient
    {
        /// <summary>
        /// Upper bound on one whole incoming message: 4 * 1024 * 1024 = 4,194,304 bytes. The
        /// receive loop allocates one buffer of this size per connection.
        /// </summary>
        const int MaxWebSocketReceiveBufferSize = 1024 * 1024 * 4;

        private ClientWebSocket              _ws;
        private ActionBlock<SendMessage>     _sendQueue;
        private CancellationTokenSource      _source;
        /// <summary>
        /// Re-entry guard for Disconnect. It is 1 while a teardown is running and is set back to 0
        /// only after the socket and token source are disposed.
        /// </summary>
        private int                          _disconnecting;

        /// <summary>
        /// True only in the Open state, so Send returns false during the handshake and while the
        /// socket is closing.
        /// </summary>
        public bool Connected => _ws != null && _ws.State == WebSocketState.Open;

        public Action<IWsNetClient>                       OnConnected       { get; set; }
        public Action<IWsNetClient>                       OnDisconnected    { get; set; }
        public Action<IWsNetClient, string>               OnReceiveText     { get; set; }
        public Action<IWsNetClient, ArraySegment<byte>>   OnReceiveBinary   { get; set; }
        

        public void Connect(string url)
        {
            // A second Connect is ignored while a socket exists, even one that is still connecting
            // or closing.
            if (_ws != null)
                return;

            _ws = new ClientWebSocket();
            // ActionBlock runs one message at a time by default, so SendAsync calls never overlap
            // on the socket.
            _sendQueue = new ActionBlock<SendMessage>(SendQueueHandler);
            _source = new CancellationTokenSource();


            // The continuation runs whether ConnectAsync succeeded or faulted, so it checks the
            // socket state instead of the task result.
            _ws.ConnectAsync(new Uri(url), _source.Token).ContinueWith(task => {
                if (Connected) {
                    OnConnected?.Invoke(this);
                    StartReceiveTask();
                } else {
                    Disconnect();
                }
            }, _source.Token);
        }

        public void Disconnect()
        {
            // Only the first caller past the Interlocked exchange goes on; concurrent or nested
            // calls return at once.
            if (_ws == null || Interlocked.Exchange(ref _disconnecting, 1) == 1)
                return;

            // finish send
            if (_sendQueue != null) {
                _sendQueue.WaitComplete();
                _sendQueue = null;
            }

            // disconnect
            if (_source != null) {
                // Cancelling here also stops the receive loop, which then calls Disconnect again;
                // the flag check at the top is what ends that second call.
                if (!_source.IsCancellationRequested) 
                    _source.Cancel();

                // These locals pin this socket and source, so the continuation disposes exactly
                // them even after the fields are cleared.
                var ws = _ws;
                var source = _source;
                var closeTask = ws.State == WebSocketState.Closed ? Task.CompletedTask : ws.CloseAsync(WebSocketCloseStatus.NormalClosure, null, source.Token);
                // Runs once the close completes or fails. OnDisconnected is raised last, after _ws
                // is null and the flag is reset, so a handler can call Connect again.
                closeTask.ContinueWith(task => {
                    ws.Dispose();
                    _ws = null;
                    source.Dispose();
                    _source = null;
                    Interlocked.Exchange(ref _disconnecting, 0);

                    OnDisconnected?.Invoke(this);
                });
            }
        }

        public bool Send(string message)
        {
            // True means the message was queued, not that it reached the server.
            if (Connected) {
                // SendQueueHandler returns this pooled buffer once the send finishes.
                _sendQueue.Post(new SendMessage{
                    Type   = WebSocketMessageType.Text,
                    Buffer = Encoding.UTF8.GetBytesByPool(message),
                });
                return true;
            } else {
                return false;
            }
        }

        public bool Send(ArraySegment<byte> message)
        {
            // Forwards to the ref overload so both paths share one Connected check.
            return Send(ref message);
        }

        public bool Send(ref ArraySegment<byte> message)
        {
            if (Connected) {
                _sendQueue.Post(new SendMessage{ 
                    Type   = WebSocketMessageType.Binary, 
                    Buffer = message.AsSpan().ToArrayByPool(), 
                });
                return true;
            } else {
                return false;
            }
        }
        private class SendMessage
        {
            public WebSocketMessageType Type { get; set; }
            public ArraySegment<byte>   Buffer { get; set; }
        }
        private async Task SendQueueHandler(SendMessage message)
        {
            try {
                // Each queued message goes out as a single complete frame, with endOfMessage set
                // to true.
                await _ws.SendAsync(message.Buffer, message.Type, true, _source.Token);
            } finally {
                // Runs in finally, so the buffer goes back to the pool even when SendAsync throws
                // or is cancelled.
                Singleton<ByteArrayPool>.Instance.Return(message.Buffer);
            }
        }
        private void StartReceiveTask()
        {
            Task.Factory.StartNew(async () => {
                // 4m bytes for per receive pack, this is enough for most application.
                // if the pack is larger than 4m, the connection is closed.
                byte[] buffer = new byte[MaxWebSocketReceiveBufferSize];
                // Counts the bytes gathered so far for the current message; each ReceiveAsync
                // writes into the space after them.
                int    index  = 0;

                while (_source.IsCancellationRequested == false) {
                    try {
                        var ar = await _ws.ReceiveAsync(new ArraySegment<byte>(buffer, index, buffer.Length - index), _source.Token);

                        // A close frame from the server ends the loop.
                        if (ar.CloseStatus != null)
                            break;

                        index += ar.Count;

                        // For example, frames of 3 MiB and then 1 MiB fill all 4,194,304 bytes, so
                        // the loop stops and the connection drops even if that frame ended the
                        // message.
                        if (index >= buffer.Length)
                            break;

                        if (ar.EndOfMessage) {
                            switch (ar.MessageType) {
                                case WebSocketMessageType.Text: {
                                    // Decodes the whole gathered buffer, fragments included, as
                                    // UTF-8.
                                    string id = Encoding.UTF8.GetString(buffer, 0, index);
                                    OnReceiveText?.Invoke(this, id);
                                    break;
                                }
                                case WebSocketMessageType.Binary: {
                                    var segment = buffer.AsSpan(0, index).ToArrayByPool();
                                    try {
                                        OnReceiveBinary?.Invoke(this, segment);
                                    } finally {
                                        // The segment goes back to the pool as soon as the handler
                                        // returns, so OnReceiveBinary must not keep it.
                                        Singleton<ByteArrayPool>.Instance.Return(segment);
                                    }
                                    break;
                                }
                            }
                            // Reset only at the end of a message, so fragments keep accumulating
                            // until then.
                            index = 0;
                        }
                    }catch {
                        break;
                    }
                }

                // Each way out of the loop reaches this call: a close frame, an overflow, an
                // exception or cancellation.
                Disconnect();
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }
}
