/*
 * Accepts TCP clients on one listener and keeps a set of live connections guarded by _lock. A
 * long-running task accepts each client and wraps it in a TcpNetConnection. It adds that
 * connection to the set, raises OnAddConnection and starts the connection's receive loop. Each
 * connection's Disconnect removes it from the set and raises OnRemoveConnection. Stop cancels the
 * accept loop, disconnects every connection and stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public class TcpNetServer : INetServer
    {
        /// <summary>
        /// One accepted client. It owns its TcpClient, stream, cancellation source and send queue,
        /// and reaches back into the server's set and lock on disconnect.
        /// </summary>
        private class TcpNetConnection : INetConnection
        {
            public IPEndPoint RemoteEndPoint { get; private set; }
            public IPEndPoint LocalEndPoint { get; private set; }

            public System.Action<INetConnection, ArraySegment<byte>> OnReceive { get; set; }
            public System.Action<INetConnection> OnDisconnected { get; set; }

            public bool Connected => _tcpClient != null && _tcpClient.Connected;

            private readonly TcpNetServer _server;
            private TcpClient _tcpClient;
            private NetworkStream _stream;
            private CancellationTokenSource _source;
            private ActionBlock<ArraySegment<byte>> _sendQueue;

            /// <summary>
            /// Fully set up here, but receiving starts only when the server calls StartReceiveTask
            /// after OnAddConnection has run, so handlers can attach OnReceive first.
            /// </summary>
            public TcpNetConnection(TcpNetServer server, TcpClient tcpClient)
            {
                _server = server;
                _tcpClient = tcpClient;
                _tcpClient.NoDelay = true;
                _stream = _tcpClient.GetStream();
                _source = new CancellationTokenSource();
                _sendQueue = new ActionBlock<ArraySegment<byte>>(SendQueueHandler);

                RemoteEndPoint = _tcpClient.Client.RemoteEndPoint as IPEndPoint;
                LocalEndPoint = _tcpClient.Client.LocalEndPoint as IPEndPoint;
            }

            /// <summary>
            /// Each step nulls its field, so a second call skips everything. OnDisconnected and the
            /// server's removal happen only for the call that closes the client, and OnDisconnected
            /// is raised before the connection leaves the set.
            /// </summary>
            public void Disconnect()
            {
                if (_sendQueue != null)
                {
                    _sendQueue.WaitComplete();
                    _sendQueue = null;
                }

                if (_source != null)
                {
                    _source.Cancel();
                    _source.Dispose();
                    _source = null;
                }

                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }

                if (_tcpClient != null)
                {
                    _tcpClient.Close();
                    _tcpClient = null;
                    OnDisconnected?.Invoke(this);

                    // Monitor locks are reentrant, so this works when Stop calls Disconnect while
                    // already holding _lock.
                    lock (_server._lock)
                    {
                        _server._connections.Remove(this);
                    }

                    _server.DoRemoveConnection(this);
                }
            }

            public bool Send(ArraySegment<byte> buffer)
            {
                return Send(ref buffer);
            }

            /// <summary>
            /// Same contract as the client: the bytes are copied into a pooled array and queued,
            /// and true does not mean they were sent.
            /// </summary>
            public bool Send(ref ArraySegment<byte> buffer)
            {
                if (Connected)
                {
                    _sendQueue.Post(buffer.AsSpan().ToArrayByPool());
                    return true;
                }

                return false;
            }

            public void StartReceiveTask()
            {
                Task.Run(async () =>
                {
                    try
                    {
                        while (!_source.IsCancellationRequested)
                        {
                            // A default buffer means end of stream or an invalid length. Any
                            // exception also ends the loop by disconnecting.
                            var buffer = await TcpNetProtocol.ReceiveBuffer(_stream, _source.Token);
                            if (buffer.Array != null)
                            {
                                try
                                {
                                    OnReceive?.Invoke(this, buffer);
                                }
                                finally
                                {
                                    // Returned after OnReceive returns, so handlers must copy
                                    // anything they keep.
                                    Singleton<ByteArrayPool>.Instance.Return(buffer);
                                }
                            }
                            else
                            {
                                Disconnect();
                                break;
                            }
                        }
                    }
                    catch
                    {
                        Disconnect();
                    }
                }, _source.Token);
            }

            /// <summary>
            /// The ActionBlock runs this for one buffer at a time, keeping each frame's prefix and
            /// body together on the stream.
            /// </summary>
            private async Task SendQueueHandler(ArraySegment<byte> buffer)
            {
                try
                {
                    await TcpNetProtocol.SendBuffer(_stream, buffer, _source.Token);
                }
                finally
                {
                    Singleton<ByteArrayPool>.Instance.Return(buffer);
                }
            }
        }

        /// <summary>
        /// Null before Start and after Stop.
        /// </summary>
        public IPEndPoint LocalEndPoint => _tcpLitener?.LocalEndpoint as IPEndPoint;

        public System.Action<INetServer, INetConnection> OnAddConnection { get; set; }
        public System.Action<INetServer, INetConnection> OnRemoveConnection { get; set; }

        private TcpListener _tcpLitener;
        private CancellationTokenSource _source;
        private readonly object _lock = new object();
        private readonly HashSet<TcpNetConnection> _connections = new HashSet<TcpNetConnection>();

        /// <summary>
        /// Only one listener runs at a time, so a second Start while running does nothing. host
        /// must be an IP address literal, because IPAddress.Parse does not resolve names.
        /// </summary>
        public void Start(string host, int port)
        {
            if (_tcpLitener == null)
            {
                _tcpLitener = new TcpListener(IPAddress.Parse(host), port);
                _source = new CancellationTokenSource();
                _tcpLitener.Start();

                StartListenTask();
            }
        }

        /// <summary>
        /// Cancels first so the accept loop stops taking clients, then disconnects the connections.
        /// </summary>
        public void Stop()
        {
            if (_source != null)
            {
                _source.Cancel();
                _source.Dispose();
                _source = null;
            }

            if (_tcpLitener != null)
            {
                lock (_lock)
                {
                    // Iterates a copy because each Disconnect removes itself from _connections,
                    // and changing a HashSet while enumerating it throws.
                    foreach (var connection in new List<TcpNetConnection>(_connections))
                    {
                        connection.Disconnect();
                    }

                    _connections.Clear();
                }

                _tcpLitener.Stop();
                _tcpLitener = null;
            }
        }

        private void StartListenTask()
        {
            Task.Factory.StartNew(async () =>
            {
                while (!_source.IsCancellationRequested)
                {
                    var client = await _tcpLitener.AcceptTcpClientAsync();
                    // A client accepted after cancellation is closed instead of being registered.
                    if (_source.IsCancellationRequested)
                    {
                        client.Close();
                        break;
                    }

                    var connection = new TcpNetConnection(this, client);
                    lock (_lock)
                    {
                        _connections.Add(connection);
                    }

                    // OnAddConnection runs before the receive loop starts, so no data is delivered
                    // before handlers attach.
                    DoAddConnection(connection);
                    connection.StartReceiveTask();
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        private void DoAddConnection(INetConnection connection)
        {
            OnAddConnection?.Invoke(this, connection);
        }

        private void DoRemoveConnection(INetConnection connection)
        {
            OnRemoveConnection?.Invoke(this, connection);
        }
    }
}
