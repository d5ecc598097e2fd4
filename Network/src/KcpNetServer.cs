/*
 * Runs a KCP server over one UDP socket and keeps one KcpNetConnection per remote endpoint. A
 * long-running receive loop reads each datagram and routes it to the matching connection, creating
 * one on first contact. Each connection feeds the bytes into its own Kcp instance on a serial
 * queue and decodes commands from them: Connect, ConnectAck, Transfer, Heartbeat and Disconnect.
 * Outgoing KCP segments pass through the connection's BufferBlock into the server's shared
 * ActionBlock, which writes them to the socket. A connection moves from Connecting to Connected to
 * Disconnected. It is torn down when the connect timer expires, when no heartbeat arrives within
 * the timeout, or when either side sends Disconnect.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets.Kcp;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public class KcpNetServer : INetServer
    {
        /// <summary>
        /// Maximum datagram size. It sizes both the KCP segments and the single receive buffer.
        /// </summary>
        private const int MTU = 1400;

        /// <summary>
        /// One outgoing datagram. Buffer is a pooled array that SendQueueHandler returns after
        /// sending.
        /// </summary>
        private struct SendPackage
        {
            public ArraySegment<byte> Buffer { get; set; }
            public IPEndPoint RemoteEndPoint { get; set; }
        }

        /// <summary>
        /// Per-peer state. It is both the public connection object and the KCP output callback, so
        /// KCP hands it finished segments through Output.
        /// </summary>
        private class KcpNetConnection : INetConnection, IKcpCallback
        {
            private const int ConnectTimeout = 10 * 1000;
            private const int HeartbeatTimeout = 30 * 1000;
            private const int HeartbeatInterval = 1 * 1000;

            private readonly KcpNetServer _server;
            private KcpNetState _state = KcpNetState.Connecting;
            private Kcp _kcp;
            private CancellationTokenSource _source;
            private BufferBlock<SendPackage> _sendQueue;
            private IDisposable _sendQueueLink;
            private ActionBlock<ArraySegment<byte>> _receiveQueue;
            /// <summary>
            /// Milliseconds since the last Heartbeat from the peer. The update loop and the receive
            /// handler touch it from different threads, so it is changed only through Interlocked.
            /// </summary>
            private long _heartbeatTime;
            private ITimer _connectTimer; // 连接超时定时器
            private ITimer _heartbeatTimer; // 心跳定时器
            private Task _updateTask;

            public KcpNetConnection(KcpNetServer server, IPEndPoint remoteEndPoint)
            {
                _server = server;
                RemoteEndPoint = remoteEndPoint;
                LocalEndPoint = _server.LocalEndPoint;
                
                // Every connection uses conversation id 1. They are told apart by remote endpoint,
                // not by conversation.
                _kcp = new Kcp(1, this);
                // KCP fast mode: nodelay on, a 10 ms internal interval, fast resend after 2
                // duplicate acks, and congestion control off.
                _kcp.NoDelay(1, 10, 2, 1);
                _kcp.WndSize(64, 64);
                _kcp.SetMtu(MTU);
                _source = new CancellationTokenSource();
                _sendQueue = new BufferBlock<SendPackage>();
                // Linking this queue to the server's ActionBlock sends every segment from Output
                // out through the one shared socket.
                _sendQueueLink = _sendQueue.LinkTo(_server._sendQueue);
                _receiveQueue = new ActionBlock<ArraySegment<byte>>(ReceiveQueueHandler);

                // If no Connect command arrives within ConnectTimeout, ConnectTimerTick drops the
                // connection.
                _connectTimer = TimerFactory.Instance.Create(default(TimerType), "", false);
                _connectTimer.Interval = ConnectTimeout;
                _connectTimer.OnTick += ConnectTimerTick;
                _connectTimer.Active = true;
                
                StartUpdateTask();
            }

            public IPEndPoint RemoteEndPoint { get; private set; }

            public IPEndPoint LocalEndPoint { get; private set; }

            public Action<INetConnection, ArraySegment<byte>> OnReceive { get; set; }

            public Action<INetConnection> OnDisconnected { get; set; }

            public bool Connected => _state == KcpNetState.Connceted;

            /// <summary>
            /// The server reuses its receive buffer for the next datagram, so the bytes are copied
            /// into a pooled array before queuing. ReceiveQueueHandler returns that array.
            /// </summary>
            public void Receive(Span<byte> buffer)
            {
                _receiveQueue.Post(buffer.ToArrayByPool());
            }

            public void Disconnect()
            {
                // The state is switched before anything else, so a second call, or a call after a
                // peer-initiated disconnect, does nothing.
                if (_state == KcpNetState.Connecting || _state == KcpNetState.Connceted)
                {
                    var connected = _state == KcpNetState.Connceted;
                    _state = KcpNetState.Disconnected;

                    try
                    {
                        if (_kcp != null)
                        {
                            // Flushing pushes the Disconnect command out right away, before
                            // DoDisconnect disposes the Kcp instance.
                            KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Disconnect);
                            _kcp.SafeFlush();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Instance.LogException(e);
                    }
                    finally
                    {
                        // OnDisconnected is raised only if the connection had reached Connected.
                        DoDisconnect(connected);
                    }
                }
            }

            public bool Send(ArraySegment<byte> buffer)
            {
                return Send(ref buffer);
            }

            /// <summary>
            /// Returns false while not Connected. Otherwise the payload is wrapped as a Transfer
            /// command for KCP to segment and send.
            /// </summary>
            public bool Send(ref ArraySegment<byte> buffer)
            {
                return Connected && KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Transfer, ref buffer);
            }

            /// <summary>
            /// KCP owns the memory it passes in, and it is disposed at the end of the using block.
            /// Only the first avalidLength bytes are copied into a pooled array that outlives it.
            /// </summary>
            public void Output(IMemoryOwner<byte> buffer, int avalidLength)
            {
                using (buffer)
                {
                    // _sendQueue is null once DoDisconnect has run, so late output from KCP is
                    // dropped.
                    if (_sendQueue != null)
                    {
                        _sendQueue.Post(new SendPackage()
                        {
                            Buffer = buffer.Memory.Slice(0, avalidLength).Span.ToArrayByPool(),
                            RemoteEndPoint = RemoteEndPoint
                        });
                    }
                }
            }

            /// <summary>
            /// Drives KCP timing until cancelled. Each pass runs Update, adds the elapsed time to
            /// the heartbeat counter, then sleeps for as long as Check says. For example, a 10 ms
            /// sleep adds about 10 to _heartbeatTime, so after about 30 s without a Heartbeat the
            /// loop ends.
            /// </summary>
            private void StartUpdateTask()
            {
                // _updateTask holds the last continuation in the chain, so DoDisconnect waiting on
                // it waits for the whole chain.
                _updateTask = Task.Run(async () =>
                {
                    var lastTime = DateTime.UtcNow;

                    while (!_source.IsCancellationRequested)
                    {
                        var now = DateTime.UtcNow;
                        await _kcp.Update(now, _source.Token);

                        Interlocked.Add(ref _heartbeatTime, (long)(now - lastTime).TotalMilliseconds);
                        lastTime = now;
                        // The heartbeat timeout applies only after Connected. While Connecting,
                        // the connect timer covers the wait.
                        if (_heartbeatTime > HeartbeatTimeout && _state == KcpNetState.Connceted)
                            break; // 设置break后会先disconnect，然后再释放task
                        
                        now = DateTime.UtcNow;
                        await Task.Delay(_kcp.Check(now), _source.Token);
                    }
                }, _source.Token)
                .ContinueWith(task =>
                {
                    // Disconnect goes through Task.Run because it ends up waiting on _updateTask,
                    // which cannot finish until this continuation returns.
                    Task.Run(Disconnect);
                })
                .ContinueWith(task =>
                {
                    // Runs only if the previous continuation faulted. Otherwise this task ends
                    // cancelled, and the Wait in DoDisconnect throws, which is swallowed there.
                    Disconnect();
                    Logger.Instance.LogException(task.Exception);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }

            /// <summary>
            /// Runs one buffer at a time on the ActionBlock, so Input and the command reads on this
            /// Kcp never overlap.
            /// </summary>
            private void ReceiveQueueHandler(ArraySegment<byte> buffer)
            {
                try
                {
                    _kcp.Input(buffer);

                    // The null check stops the loop once a disconnect has disposed the Kcp
                    // instance. One datagram can carry several complete commands.
                    while (_kcp != null && KcpNetProtocol.ReceiveCommand(_kcp, out var id, out var body))
                    {
                        if (KcpNetCommandId.IsValid(id))
                        {
                            HandleCommand(id, body);
                        }
                        else
                        {
                            // After an unknown id, the rest of this input is not trusted. The body
                            // is returned and reading stops.
                            if (body.Array != null) ByteArrayPool.Instance.Return(body);
                            Logger.Instance.LogError("Kcp receive an invalid command id: {0}!", id);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.LogException(e);
                    Task.Run(Disconnect);
                }
                finally
                {
                    // The copy made in Receive is returned whether decoding succeeded or threw.
                    ByteArrayPool.Instance.Return(buffer);
                }
            }

            /// <summary>
            /// Called once, on the Connecting to Connected switch. It stops the connect timer,
            /// starts the repeating one-second heartbeat, answers with ConnectAck, and only then
            /// reports the connection to the server's OnAddConnection.
            /// </summary>
            private void DoConnect()
            {
                if (_connectTimer != null)
                {
                    _connectTimer.Active = false;
                    _connectTimer.OnTick -= ConnectTimerTick;
                    _connectTimer.Destroy();
                    _connectTimer = null;
                }
                
                _heartbeatTimer = TimerFactory.Instance.Create(default(TimerType), string.Empty, true);
                _heartbeatTimer.Interval = HeartbeatInterval;
                _heartbeatTimer.OnTick += HeartbeatTimerTick;
                _heartbeatTimer.Active = true;

                KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.ConnectAck);
                _server.DoAddConnection(this);
            }

            /// <summary>
            /// Owns body. It is returned to the pool here unless it is passed to DoReceive, which
            /// returns it itself.
            /// </summary>
            private void HandleCommand(int id, ArraySegment<byte> body)
            {
                var needReturn = false;

                try
                {
                    switch (_state)
                    {
                        // While Connecting, only Connect has any effect. Other commands are
                        // discarded.
                        case KcpNetState.Connecting:
                            if (id == KcpNetCommandId.Connect)
                            {
                                _state = KcpNetState.Connceted;
                                DoConnect();
                            }
                            break;
                        case KcpNetState.Connceted:
                            switch (id)
                            {
                                case KcpNetCommandId.Transfer:
                                    if (body.Array != null)
                                    {
                                        needReturn = true;
                                        DoReceive(body);
                                    }
                                    break;
                                case KcpNetCommandId.Heartbeat:
                                    // A heartbeat from the peer restarts the 30 s timeout counted
                                    // by the update loop.
                                    Interlocked.Exchange(ref _heartbeatTime, 0);
                                    break;
                                case KcpNetCommandId.Disconnect:
                                    _state = KcpNetState.Disconnected;
                                    // The state is set synchronously so later commands and calls
                                    // to Disconnect are ignored. Teardown runs on another thread
                                    // because it completes this receive queue and disposes the Kcp
                                    // instance that this handler is still using.
                                    Task.Run(() =>
                                    {
                                        DoDisconnect(true);
                                    });
                                    break;
                            }
                            break;
                    }
                }
                finally 
                {
                    if (!needReturn && body.Array != null) ByteArrayPool.Instance.Return(body);
                }
            }

            /// <summary>
            /// The buffer is valid only during OnReceive. It goes back to the pool afterwards, so a
            /// handler must copy anything it keeps.
            /// </summary>
            private void DoReceive(ArraySegment<byte> buffer)
            {
                try
                {
                    OnReceive?.Invoke(this, buffer);
                }
                finally
                {
                    ByteArrayPool.Instance.Return(buffer);
                }
            }

            /// <summary>
            /// Removes the connection from the server first, so a new datagram from the same
            /// endpoint creates a fresh connection instead of reaching this one.
            /// </summary>
            private void DoDisconnect(bool connected)
            {
                _server.RemoveConnection(this);

                if (_connectTimer != null)
                {
                    _connectTimer.Active = false;
                    _connectTimer.OnTick -= ConnectTimerTick;
                    _connectTimer.Destroy();
                    _connectTimer = null;
                }
                
                if (_heartbeatTimer != null)
                {
                    _heartbeatTimer.Active = false;
                    _heartbeatTimer.OnTick -= HeartbeatTimerTick;
                    _heartbeatTimer.Destroy();
                    _heartbeatTimer = null;
                }

                // The queues are drained before the update loop is cancelled.
                if (_sendQueue != null)
                {
                    _sendQueue.WaitComplete();
                    _sendQueue = null;
                }
                
                if (_receiveQueue != null)
                {
                    _receiveQueue.WaitComplete();
                    _receiveQueue = null;
                }

                if (_source != null)
                {
                    _source.Cancel();
                    
                    // The update loop must end before the Kcp is disposed below, because the loop
                    // calls Update and Check on it.
                    if (_updateTask != null && !_updateTask.IsCompleted)
                    {
                        try
                        {
                            _updateTask.Wait();
                        }
                        catch
                        { // ignored
                        }
                        
                        _updateTask = null;
                    }
                    
                    _source.Dispose();
                    _source = null;
                }

                if (_kcp != null)
                {
                    _kcp.Dispose();
                    _kcp = null;
                }

                // The link to the server's queue is cut only after this connection's send queue
                // has been drained.
                if (_sendQueueLink != null)
                {
                    _sendQueueLink.Dispose();
                    _sendQueueLink = null;
                }

                if (connected)
                {
                    OnDisconnected?.Invoke(this);
                }
            }

            /// <summary>
            /// Ends a connection that never sent Connect. Because connected is false,
            /// OnDisconnected is not raised, and no Disconnect command is sent.
            /// </summary>
            private void ConnectTimerTick(ITimer sender)
            {
                sender.Active = false;
                _state = KcpNetState.Disconnected;
                DoDisconnect(false);
            }

            /// <summary>
            /// Sends a Heartbeat every second so the peer's own timeout does not expire.
            /// </summary>
            private void HeartbeatTimerTick(ITimer sender)
            {
                KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Heartbeat);
            }
        }
        
        private bool _started;
        private UdpServer _udpServer;
        private CancellationTokenSource _source;
        private ActionBlock<SendPackage> _sendQueue;

        public IPEndPoint LocalEndPoint { get; private set; }
        public Action<INetServer, INetConnection> OnAddConnection { get; set; }
        public Action<INetServer, INetConnection> OnRemoveConnection { get; set; }
        
        /// <summary>
        /// Guards _connections, which is read by the receive loop and changed from the threads that
        /// tear connections down.
        /// </summary>
        private readonly object _lock = new object();
        private readonly Dictionary<IPEndPoint, KcpNetConnection> _connections = new Dictionary<IPEndPoint, KcpNetConnection>();

        /// <summary>
        /// Does nothing if already started. Otherwise it binds the socket, records the bound
        /// endpoint for new connections, and starts the send queue and the receive loop.
        /// </summary>
        public void Start(string host, int port)
        {
            if (!_started)
            {
                _started = true;
                
                _udpServer = new UdpServer();
                _udpServer.Bind(host, port);
                LocalEndPoint = _udpServer.LocalEndPoint;
                _source = new CancellationTokenSource();
                _sendQueue = new ActionBlock<SendPackage>(SendQueueHandler);
                StartReceiveTask();
            }
        }

        /// <summary>
        /// Disconnects every connection, drains pending datagrams, then cancels socket operations
        /// and closes the socket.
        /// </summary>
        public void Stop()
        {
            if (_started)
            {
                _started = false;

                lock (_lock)
                {
                    foreach (var connection in _connections.Values)
                    {
                        connection.Disconnect();
                    }
                    
                    _connections.Clear();
                }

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
                
                if (_udpServer != null)
                {
                    _udpServer.Dispose();
                    _udpServer = null;
                }
            }
        }
        
        /// <summary>
        /// Sends one package. It keeps resending from the advanced offset until the whole segment
        /// is written. The pooled array is returned even if sending fails.
        /// </summary>
        private async Task SendQueueHandler(SendPackage package)
        {
            try
            {
                var offset = package.Buffer.Offset;
                
                while (offset < package.Buffer.Count)
                {
                    var o = offset;
                    var size = await _udpServer.SendAsync(package.Buffer.Array, offset, package.Buffer.Count - offset, package.RemoteEndPoint, _source.Token);
                    offset = o + size;
                }
            }
            catch (Exception e)
            {
                Logger.Instance.LogException(e);
            }
            finally
            {
                ByteArrayPool.Instance.Return(package.Buffer);
            }
        }

        private void StartReceiveTask()
        {
            Task.Factory.StartNew(async () =>
            {
                // One buffer is reused for every datagram. KcpNetConnection.Receive copies the
                // bytes out before the next read.
                var buffer = new byte[MTU];

                while (!_source.IsCancellationRequested)
                {
                    try
                    {
                        var results = await _udpServer.ReceiveAsync(buffer, 0, MTU, _source.Token);

                        if (results.Size > 0)
                        {
                            KcpNetConnection connection;
                            
                            lock (_lock)
                            {
                                // The first datagram from an unknown endpoint creates its
                                // connection, whatever its content. That connection then waits for
                                // a Connect command.
                                if (!_connections.TryGetValue(results.RemoteEndPoint, out connection))
                                {
                                    connection = new KcpNetConnection(this, results.RemoteEndPoint);
                                    _connections.Add(results.RemoteEndPoint, connection);
                                }
                            }

                            connection.Receive(buffer.AsSpan(0, results.Size));
                        }
                    }
                    catch // ignored 这个catch千万不要捕获和打印OperationCanceledException，存在一种情况是连接断开后，会导致连续异常
                    { // ignore
                    }
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// OnRemoveConnection fires only if the connection was still in the dictionary, so repeated
        /// removals notify once.
        /// </summary>
        private void RemoveConnection(INetConnection connection)
        {
            var ret = false;
            
            lock (_lock)
            {
                ret = _connections.Remove(connection.RemoteEndPoint);
            }

            if (ret)
            {
                DoRemoveConnection(connection);
            }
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
