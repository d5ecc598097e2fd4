/*
 * Keeps one TCP connection to a server. Connect starts an asynchronous connect, and on success it
 * raises OnConnected and starts a long-running loop. That loop reads length-prefixed frames
 * through TcpNetProtocol and passes each to OnReceive. Outgoing buffers are copied and posted to
 * an ActionBlock, which writes them to the stream one at a time. The connect continuation, the
 * receive loop and callers may all call Disconnect. A new Connect is possible only after
 * Disconnect has cleared the client.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public class TcpNetClient : INetClient
    {
        public bool Connected => _tcpClient != null && _tcpClient.Connected;

        public IPEndPoint RemoteEndPoint { get; private set; }
        public IPEndPoint LocalEndPoint { get; private set; }

        /// <summary>
        /// INetClient param
        /// </summary>
        public Action<INetClient> OnConnected { get; set; }

        /// <summary>
        /// INetClient param
        /// </summary>
        public Action<INetClient> OnDisconnected { get; set; }

        /// <summary>
        /// INetClient param
        /// </summary>
        public Action<INetClient, ArraySegment<byte>> OnReceive { get; set; }

        private TcpClient _tcpClient;
        private NetworkStream _stream;
        private CancellationTokenSource _source;
        private ActionBlock<ArraySegment<byte>> _sendQueue;

        /// <summary>
        /// Does nothing while a client exists, so a second Connect before Disconnect is ignored.
        /// </summary>
        public void Connect(string host, int port)
        {
            if (_tcpClient == null)
            {
                _tcpClient = new TcpClient
                {
                    NoDelay = true,
                };
                _source = new CancellationTokenSource();
                _sendQueue = new ActionBlock<ArraySegment<byte>>(SendQueueHandler);
                try
                {
                    // The first continuation runs whether the connect succeeded or failed, and a
                    // failed connect leaves Connected false, which leads to Disconnect. The second
                    // continuation runs only when the first one throws, for example from an
                    // OnConnected handler.
                    _tcpClient.ConnectAsync(host, port).ContinueWith(task =>
                    {
                        if (Connected)
                        {
                            RemoteEndPoint = _tcpClient.Client.RemoteEndPoint as IPEndPoint;
                            LocalEndPoint = _tcpClient.Client.LocalEndPoint as IPEndPoint;
                            // The stream must be set before StartReceiveTask, because both the
                            // receive loop and the send handler read it.
                            _stream = _tcpClient.GetStream();
                            OnConnected?.Invoke(this);
                            StartReceiveTask();
                        }
                        else
                        {
                            Disconnect();
                        }
                    }, _source.Token).ContinueWith(task =>
                    {
                        Disconnect();
                        Singleton<Logger>.Instance.LogException(task.Exception);
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }
                catch (Exception ex)
                {
                    Singleton<Logger>.Instance.LogException(ex);
                    Disconnect();
                }
            }
        }

        public void Disconnect()
        {
            try
            {
                // The receive task and the caller may both disconnect, even from within the
                // cancel below: each field is taken once, and only the one that takes it closes it.
                var sendQueue = _sendQueue;
                // Handled before the token and stream are cleared, because SendQueueHandler reads
                // both.
                if (sendQueue != null)
                {
                    sendQueue.WaitComplete();
                    _sendQueue = null;
                }

                var source = Interlocked.Exchange(ref _source, null);
                if (source != null)
                {
                    source.Cancel();
                    source.Dispose();
                }

                var stream = Interlocked.Exchange(ref _stream, null);
                if (stream != null)
                {
                    stream.Close();
                }
            }
            finally
            {
                // Placed in finally so the client is closed and OnDisconnected raised even if an
                // earlier step throws.
                var tcpClient = Interlocked.Exchange(ref _tcpClient, null);
                if (tcpClient != null)
                {
                    tcpClient.Close();
                    OnDisconnected?.Invoke(this);
                }
            }
        }

        public bool Send(ArraySegment<byte> buffer)
        {
            return Send(ref buffer);
        }

        /// <summary>
        /// Copies the caller's bytes into a pooled array, so the caller may reuse or return its
        /// buffer at once. True only means the copy was queued, not sent.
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

        /// <summary>
        /// An ActionBlock runs one handler at a time by default, so one frame's length and body
        /// never interleave with another frame's. Exceptions are logged instead of rethrown,
        /// because a throwing delegate would fault the block and drop later sends.
        /// </summary>
        private async Task SendQueueHandler(ArraySegment<byte> buffer)
        {
            try
            {
                await TcpNetProtocol.SendBuffer(_stream, buffer, _source.Token);
            }
            catch (Exception ex)
            {
                Singleton<Logger>.Instance.LogException(ex);
            }
            finally
            {
                Singleton<ByteArrayPool>.Instance.Return(buffer);
            }
        }

        private void StartReceiveTask()
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    while (!_source.IsCancellationRequested)
                    {
                        // A default segment means the peer closed the stream or sent an invalid
                        // length, and the loop then disconnects.
                        var buffer = await TcpNetProtocol.ReceiveBuffer(_stream, _source.Token);
                        if (buffer.Array != null)
                        {
                            try
                            {
                                OnReceive?.Invoke(this, buffer);
                            }
                            finally
                            {
                                // The buffer goes back to the pool when OnReceive returns, so
                                // handlers must copy anything they keep.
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
                    // Cancellation and stream errors end the loop here and disconnect without
                    // logging.
                    Disconnect();
                }
            }, _source.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default).ContinueWith(task =>
            {
                Disconnect();
                Singleton<Logger>.Instance.LogException(task.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
