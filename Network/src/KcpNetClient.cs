/*
 * Client for a reliable connection built from KCP over a connected UDP socket. Connect opens the
 * socket, and UdpConnected then creates the KCP instance, the send queue and a connect timer,
 * sends a Connect command and starts two long-running loops. The update loop drives KCP timing and
 * the heartbeat timeout. The receive loop feeds datagrams into KCP and hands each decoded command
 * to HandleCommand. HandleCommand moves the state to Connected on ConnectAck, delivers Transfer
 * bodies through OnReceive and tears down on Disconnect. KCP output reaches the network through
 * Output and the ActionBlock, and every teardown path ends in DoDisconnect, which raises
 * OnDisconnected.
 */
using System;
using System.Buffers;
using System.Net.Sockets.Kcp;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public class KcpNetClient : INetClient, IKcpCallback
    {
        /// <summary>
        /// Used both as the KCP MTU and as the receive buffer size, so each incoming datagram is
        /// read into at most this many bytes.
        /// </summary>
        private const int MTU = 1400;
        private const int ConnectTimeout = 10000;
        /// <summary>
        /// Milliseconds without a Heartbeat from the peer before a connected client disconnects. It
        /// is compared with the elapsed time summed by the update loop.
        /// </summary>
        private const int HeartbeatTimeout = 30000;
        private const int HeartbeatInterval = 1000;

        private UdpClient _udpClient;
        private Kcp _kcp;
        private CancellationTokenSource _source;
        private KcpNetState _state;
        private ActionBlock<ArraySegment<byte>> _sendQueue;
        /// <summary>
        /// Milliseconds since the last Heartbeat arrived. The update loop adds to it while the
        /// receive loop and DoConnect reset it, hence the Interlocked calls.
        /// </summary>
        private long _heartbeatTime;
        private ITimer _connectTimer;
        private ITimer _heartbeatTimer;

        public bool Connected => _state == KcpNetState.Connceted;

        public System.Net.IPEndPoint RemoteEndPoint { get; private set; }
        public System.Net.IPEndPoint LocalEndPoint { get; private set; }

        public Action<INetClient> OnConnected { get; set; }
        public Action<INetClient> OnDisconnected { get; set; }
        public Action<INetClient, ArraySegment<byte>> OnReceive { get; set; }

        public void Connect(string host, int port)
        {
            // Connect is ignored while Connecting or Connected, so a second call never opens a
            // second socket.
            if (_state != KcpNetState.Disconnected)
                return;

            _state = KcpNetState.Connecting;
            _source = new CancellationTokenSource();
            _udpClient = new UdpClient();

            try
            {
                // The first continuation is bound to _source.Token. If the client is torn down
                // before the connect finishes, that continuation is cancelled and UdpConnected
                // never runs.
                _udpClient.ConnectAsync(host, port, _source.Token).ContinueWith(task =>
                {
                    // A failed connect throws here, so the next continuation disconnects and logs it.
                    task.GetAwaiter().GetResult();
                    UdpConnected();
                }, _source.Token).ContinueWith(task =>
                {
                    Disconnect();

                    Singleton<Logger>.Instance.LogException(task.Exception);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception e)
            {
                // Catches exceptions that ConnectAsync throws synchronously; asynchronous failures
                // go through the continuation above.
                Disconnect();

                Singleton<Logger>.Instance.LogException(e);
            }
        }

        public void Disconnect()
        {
            // Setting the state first makes re-entrant calls return here at once, for example
            // calls from the loops reacting to the cancellation that DoDisconnect triggers.
            if (_state != KcpNetState.Connecting && _state != KcpNetState.Connceted)
                return;

            _state = KcpNetState.Disconnected;

            try
            {
                if (_kcp != null)
                {
                    KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Disconnect);
                    // Flushes right away so the Disconnect command is handed to Output before
                    // DoDisconnect tears down the KCP instance and the queue.
                    _kcp.SafeFlush();
                }
            }
            catch (Exception e)
            {
                Singleton<Logger>.Instance.LogException(e);
            }
            finally
            {
                DoDisconnect();
            }
        }

        public bool Send(ArraySegment<byte> buffer)
        {
            return Send(ref buffer);
        }

        public bool Send(ref ArraySegment<byte> buffer)
        {
            // True only means KCP accepted the data into its send queue. The data goes out on the
            // wire at a later update, through Output.
            return Connected && KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Transfer, ref buffer);
        }

        /// <summary>
        /// KCP calls this with a buffer it hands over. The bytes are copied into a pooled array,
        /// which SendQueueHandler later returns, so the KCP buffer can be disposed at once. After
        /// teardown _sendQueue is null, and the output is dropped without renting.
        /// </summary>
        public void Output(IMemoryOwner<byte> buffer, int avalidLength)
        {
            using (buffer)
            {
                _sendQueue?.Post(buffer.Memory.Slice(0, avalidLength).Span.ToArrayByPool());
            }
        }

        private void UdpConnected()
        {
            RemoteEndPoint = _udpClient.RemoteEndPoint;
            LocalEndPoint = _udpClient.LocalEndPoint;

            // Conversation id 1; the peer's KCP must use the same id to accept these segments.
            _kcp = new Kcp(1, this);
            // Turns nodelay mode on, sets a 10 ms internal update interval, resends fast after 2
            // skipped acknowledgements and turns congestion control off.
            _kcp.NoDelay(1, 10, 2, 1);   //fast
            // Send and receive windows of 64 segments each.
            _kcp.WndSize(64, 64);
            _kcp.SetMtu(MTU);

            // Created before the loops start, because the first update can already call Output.
            _sendQueue = new ActionBlock<ArraySegment<byte>>(SendQueueHandler);

            _connectTimer = TimerFactory.Instance.Create(TimerType.System);
            _connectTimer.Interval = ConnectTimeout;
            _connectTimer.OnTick += ConnectTimerTick;
            // If ConnectAck has not arrived when this timer ticks, ConnectTimerTick ends the
            // attempt.
            _connectTimer.Active = true;

            KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Connect);

            StartUpdateTask();

            StartReceiveTask();
        }

        private void StartUpdateTask()
        {
            // The Unwrap at the end makes the fault continuation watch the async loop itself, not
            // just the task that started it.
            Task.Factory.StartNew(async () =>
            {
                var lastTime = DateTime.UtcNow;

                while (_source.IsCancellationRequested == false)
                {
                    var now = DateTime.UtcNow;

                    await _kcp.Update(now, _source.Token);

                    // Example: iterations 10 ms apart add 10 each, so after 3000 of them with no
                    // Heartbeat the sum passes 30000. The sum also grows while Connecting, but
                    // DoConnect resets it, so only time after the connect counts.
                    Interlocked.Add(ref _heartbeatTime, (long)(now - lastTime).TotalMilliseconds);

                    lastTime = now;

                    if (_heartbeatTime > HeartbeatTimeout && _state == KcpNetState.Connceted)
                    {
                        // Breaks at once because DoDisconnect has cancelled and cleared _source,
                        // and the loop must not touch it again.
                        Disconnect();

                        break;
                    }

                    now = DateTime.UtcNow;

                    // Check returns how long KCP can wait before its next update is due.
                    await Task.Delay(_kcp.Check(now), _source.Token);
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default).Unwrap().ContinueWith(task =>
            {
                Disconnect();

                Singleton<Logger>.Instance.LogException(task.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private async Task SendQueueHandler(ArraySegment<byte> buffer)
        {
            try
            {
                int index = buffer.Offset;
                // Repeats the send while it reports fewer bytes than remain. Errors are logged
                // without disconnecting.
                while (index < buffer.Count)
                {
                    int temp = index;

                    int length = await _udpClient.SendAsync(buffer.Array, index, buffer.Count - index, _source.Token);
                    index = temp + length;
                }
            }
            catch (Exception e)
            {
                Singleton<Logger>.Instance.LogException(e);
            }
            finally
            {
                // The pooled array from Output is returned whether or not the send succeeded.
                Singleton<ByteArrayPool>.Instance.Return(buffer);
            }
        }

        private void StartReceiveTask()
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    var buffer = new byte[MTU];

                    while (_source.IsCancellationRequested == false)
                    {
                        // The same buffer is reused for every datagram; Input processes its bytes
                        // before the next read.
                        int length = await _udpClient.ReceiveAsync(buffer, 0, MTU, _source.Token);
                        if (length > 0)
                        {
                            _kcp.Input(new Span<byte>(buffer, 0, length));

                            // Drains every complete message KCP can yield from this input. _kcp is
                            // re-checked because a handled Disconnect clears it in DoDisconnect. A
                            // false return, including one for a corrupt message, ends the draining
                            // until the next datagram.
                            while (_kcp != null && KcpNetProtocol.ReceiveCommand(_kcp, out int id, out var body))
                            {
                                if (KcpNetCommandId.IsValid(id))
                                    HandleCommand(id, body);
                                else
                                {
                                    if (body.Array != null)
                                        Singleton<ByteArrayPool>.Instance.Return(body);

                                    Singleton<Logger>.Instance.LogError("Kcp receive an invalid command id: {0}!", id);

                                    // Any unknown id ends the connection, and a Disconnect command
                                    // is sent to the peer.
                                    Disconnect();

                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // The exceptions caught here include the cancellation caused by teardown.
                    // Disconnect then returns at once because the state is already Disconnected.
                    Disconnect();
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Commands that don't fit the current state, such as Transfer while Connecting, are
        /// dropped. The body's pooled array is owned here: either DoReceive takes it, or finally
        /// returns it.
        /// </summary>
        private void HandleCommand(int id, ArraySegment<byte> body)
        {
            var isExecuted = false;
            try
            {
                switch (_state)
                {
                    case KcpNetState.Connecting:
                        {
                            switch (id)
                            {
                                case KcpNetCommandId.ConnectAck:
                                    _state = KcpNetState.Connceted;
                                    DoConnect();
                                    break;
                                case KcpNetCommandId.Disconnect:
                                    _state = KcpNetState.Disconnected;
                                    // A Disconnect from the peer goes straight to teardown,
                                    // without sending a Disconnect command back.
                                    DoDisconnect();
                                    break;
                            }
                        }
                        break;
                    case KcpNetState.Connceted:
                        {
                            switch (id)
                            {
                                case KcpNetCommandId.Transfer:
                                    {
                                        if (body.Array != null)
                                        {
                                            isExecuted = true;
                                            DoReceive(body);
                                        }
                                    }
                                    break;
                                case KcpNetCommandId.Heartbeat:
                                    // Reset by the peer's heartbeat; the update loop disconnects
                                    // if this value goes unreset for HeartbeatTimeout.
                                    Interlocked.Exchange(ref _heartbeatTime, 0);
                                    break;
                                case KcpNetCommandId.Disconnect:
                                    _state = KcpNetState.Disconnected;
                                    DoDisconnect();
                                    break;
                            }
                        }
                        break;
                }
            }
            finally
            {
                if (isExecuted == false && body.Array != null)
                    Singleton<ByteArrayPool>.Instance.Return(body);
            }
        }

        /// <summary>
        /// Runs on the receive loop when ConnectAck arrives. It stops the connect timer so that
        /// timer can no longer end the connection, restarts the heartbeat count and starts sending
        /// heartbeats.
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

            Interlocked.Exchange(ref _heartbeatTime, 0);
            _heartbeatTimer = TimerFactory.Instance.Create(TimerType.System);
            _heartbeatTimer.Interval = HeartbeatInterval;
            _heartbeatTimer.OnTick += HeartbeatTimerTick;
            _heartbeatTimer.Active = true;

            OnConnected?.Invoke(this);
        }

        /// <summary>
        /// Releases, in order, the timers, the send queue, the cancellation source (cancelling it
        /// stops both loops), KCP and the socket. OnDisconnected is raised in finally, even if a
        /// step throws.
        /// </summary>
        private void DoDisconnect()
        {
            try
            {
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

                if (_kcp != null)
                {
                    _kcp.Dispose();
                    _kcp = null;
                }

                if (_udpClient != null)
                {
                    _udpClient.Dispose();
                    _udpClient = null;
                }

                _sendQueue = null;
            }
            finally
            {
                OnDisconnected?.Invoke(this);
            }
        }

        /// <summary>
        /// The buffer goes back to the pool right after OnReceive returns, so subscribers must copy
        /// any bytes they keep.
        /// </summary>
        private void DoReceive(ArraySegment<byte> buffer)
        {
            try
            {
                OnReceive?.Invoke(this, buffer);
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(buffer);
            }
        }

        /// <summary>
        /// Tears down without sending a Disconnect command. OnDisconnected still fires, which is
        /// how a caller learns that the connect attempt failed.
        /// </summary>
        private void ConnectTimerTick(ITimer sender)
        {
            sender.Active = false;

            _state = KcpNetState.Disconnected;

            DoDisconnect();
        }

        private void HeartbeatTimerTick(ITimer sender)
        {
            // Queues one Heartbeat per interval into KCP, and it leaves on the next update.
            // Heartbeats from the peer are what reset _heartbeatTime here.
            KcpNetProtocol.SendCommand(_kcp, KcpNetCommandId.Heartbeat);
        }
    }
}
