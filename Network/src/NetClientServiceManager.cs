/*
 * Chooses a client transport from a URL scheme and wraps it in a singleton. The singleton holds at
 * most one service and forwards its connect, disconnect and package events. Incoming packages are
 * also routed to handlers registered per message type. When the service reports a disconnect, the
 * manager unsubscribes and forgets it, so the next Connect builds a new one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;

namespace Network
{
    public static class NetClientServiceFactory
    {
        public static INetClientService Create(string scheme)
        {
            // Scheme matching ignores case. An unsupported scheme returns null, and Connect then
            // does nothing.
            switch (scheme.ToLower())
            {
                case "ws":
                case "wss":
                    return new WsNetClientService();
                case "kcp":
                    return new KcpNetClientService();
                case "tcp":
                    return new TcpNetClientService();
                default:
                    return null;
            }
        }
    }
    
    public class NetClientServiceManager : Singleton<NetClientServiceManager>
    {
        private readonly Dictionary<Type, Action<INetClientService, NetPackage>> _handlers = new Dictionary<Type, Action<INetClientService, NetPackage>>();
        
        public INetClientService Service { get; private set; }
        
        public bool Connected => Service?.Connected ?? false;

        public Action<NetClientServiceManager> OnConnected { get; set; }
        public Action<NetClientServiceManager> OnDisconnected { get; set; }
        public Action<NetClientServiceManager, NetPackage> OnHandlePackage { get; set; }

        public void Start()
        {
        }

        /// <summary>
        /// Clears the registered handlers as well as disconnecting. Dispose keeps them.
        /// </summary>
        public void Stop()
        {
            _handlers.Clear();
            Disconnect();
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void Connect(string url)
        {
            // Ignored while a service exists, even one still connecting. Service is cleared only
            // in ServiceDisconnected.
            if (Service == null)
            {
                var uri = new Uri(url);
                Service = NetClientServiceFactory.Create(uri.Scheme);
                
                if (Service != null)
                {
                    Service.OnConnected += ServiceConnected;
                    Service.OnDisconnected += ServiceDisconnected;
                    Service.OnHandlePackage += ServiceHandlePackage;
                    Service.Connect(url);
                }
            }
        }

        /// <summary>
        /// Service stays set until the service raises OnDisconnected.
        /// </summary>
        public void Disconnect()
        {
            Service?.Disconnect();
        }

        public bool Send<T>(T message) where T : struct => Send(ref message);

        public bool Send<T>(ref T message) where T : struct => Service?.Send(ref message) ?? false;

        public bool Send(ArraySegment<byte> package) => Service?.Send(package) ?? false;

        public bool Send(ref ArraySegment<byte> package) => Service?.Send(ref package) ?? false;

        /// <summary>
        /// Only structs marked with NetMessageAttribute are accepted. A null handler is ignored,
        /// and a second registration for the same type is logged and rejected.
        /// </summary>
        public void RegisterHandler<T>(Action<INetClientService, NetPackage> handler)
        {
            if (handler != null)
            {
                var type = typeof(T);
                
                if (type.GetCustomAttribute(typeof(NetMessageAttribute), true) != null)
                {
                    if (_handlers.ContainsKey(type))
                    {
                        Logger.Instance.LogError("The message class {0} was registered already.", type.Name);
                        return;
                    }
                    
                    _handlers.Add(type, handler);
                }
                else
                {
                    Logger.Instance.LogError("The message class {0} has not NetMessage attribute.", type.Name);
                }
            }
        }
        
        public void UnregisterHandler<T>()
        {
            _handlers.Remove(typeof(T));
        }

        private void ServiceConnected(INetClientService sender)
        {
            OnConnected?.Invoke(this);
        }
        
        private void ServiceDisconnected(INetClientService sender)
        {
            if (Service != null)
            {
                Service.OnConnected -= ServiceConnected;
                Service.OnDisconnected -= ServiceDisconnected;
                Service.OnHandlePackage -= ServiceHandlePackage;
                Service = null;
            }
            
            OnDisconnected?.Invoke(this);
        }
        
        /// <summary>
        /// The general OnHandlePackage runs first, then the handler registered for the package's
        /// message type, if there is one.
        /// </summary>
        private void ServiceHandlePackage(INetClientService sender, NetPackage package)
        {
            OnHandlePackage?.Invoke(this, package);

            if (_handlers.TryGetValue(package.MessageType, out var handler))
            {
                handler(Service, package);
            }
        }
    }
}
