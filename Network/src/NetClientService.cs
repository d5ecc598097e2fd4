/*
 * Base class for client transports. Subclasses supply DoConnect, DoDisconnect and DoSend, and
 * report events through NotifyConnected, NotifyDisconnected and HandlePackage. Sends are posted to
 * an ActionBlock, so callers never block and DoSend runs one item at a time. Callbacks are posted
 * to MessageLooper instead of running on the transport's thread.
 */
using System;
using System.Net.WebSockets;
using System.Threading.Tasks.Dataflow;
using Common;

namespace Network
{
    public abstract class NetClientService : INetClientService
    {
        private enum SendArgsType
        {
            Message,
            Package,
        }
        
        /// <summary>
        /// A queued send. Bytes is always a pooled array owned by the queue and returned after the
        /// send.
        /// </summary>
        private struct SendArgs
        {
            public SendArgsType Type;
            public Type MessageType;
            public ArraySegment<byte> Bytes;
        }

        private ActionBlock<SendArgs> _sendQueue;

        public Action<INetClientService> OnConnected { get; set; }
        public Action<INetClientService> OnDisconnected { get; set; }
        public Action<INetClientService, NetPackage> OnHandlePackage { get; set; }

        public void Connect(string url)
        {
            if (_sendQueue == null)
            {
                _sendQueue = new ActionBlock<SendArgs>(SendQueueHandler);
            }

            DoConnect(url);
        }

        /// <summary>
        /// Waits for queued sends to finish before the transport is closed, so messages posted
        /// before the call still go out.
        /// </summary>
        public void Disconnect()
        {
            if (_sendQueue != null)
            {
                _sendQueue.WaitComplete();
                _sendQueue = null;
            }
            
            DoDisconnect();
        }

        public virtual void Dispose()
        {
            Disconnect();
        }

        public abstract bool Connected { get; }
        
        public bool Send<T>(T message) where T : struct => Send(ref message);
        
        /// <summary>
        /// Returns false when not connected. The struct is serialized now into pooled bytes, and
        /// the type header is added later on the send queue.
        /// </summary>
        public bool Send<T>(ref T message) where T : struct
        {
            if (Connected)
            {
                return _sendQueue.Post(new SendArgs()
                {
                    Type = SendArgsType.Message,
                    MessageType = typeof(T),
                    Bytes = NetMessageSerializer.Serialize(ref message)
                });
            }
            
            return false;
        }

        public bool Send(ArraySegment<byte> package) => Send(ref package);

        public bool Send(ref ArraySegment<byte> package)
        {
            if (Connected)
            {
                // The caller's bytes are copied, so the caller may reuse its segment as soon as
                // this returns.
                return _sendQueue.Post(new SendArgs()
                {
                    Type = SendArgsType.Package,
                    Bytes = package.AsSpan().ToArrayByPool()
                });
            }
            
            return false;
        }

        protected abstract void DoConnect(string url);

        protected abstract void DoDisconnect();

        protected abstract bool DoSend(ref ArraySegment<byte> buffer);

        protected void NotifyConnected()
        {
            MessageLooper.Instance.Post(() =>
            {
                OnConnected?.Invoke(this);
            });
        }

        protected void NotifyDisconnected()
        {
            MessageLooper.Instance.Post(() =>
            {
                OnDisconnected?.Invoke(this);
            });
        }

        /// <summary>
        /// The package is disposed right after OnHandlePackage, so a handler must not keep it.
        /// </summary>
        protected void HandlePackage(ref ArraySegment<byte> buffer)
        {
            if (NetPackage.FromBytes(ref buffer, true, out var package))
            {
                MessageLooper.Instance.Post(() =>
                {
                    using (package)
                    {
                        OnHandlePackage?.Invoke(this, package);
                    }
                });
            }
        }
        
        private void SendQueueHandler(SendArgs args)
        {
            try
            {
                switch (args.Type)
                {
                    case SendArgsType.Message:
                        // NetPackage.ToBytes frames the body with the message type and hands the
                        // framed bytes to DoSend through the callback.
                        NetPackage.ToBytes(args.MessageType, ref args.Bytes, 0, true, bytes => DoSend(ref bytes));
                        break;
                    case SendArgsType.Package:
                        DoSend(ref args.Bytes);
                        break;
                }
            }
            finally
            {
                ByteArrayPool.Instance.Return(args.Bytes);
            }
        }
    }
}
