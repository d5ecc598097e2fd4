// Stand-in for the game's servers: the HTTP endpoints and the game endpoint on the project's TcpNetServer, with one handler a request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Network;
using Newtonsoft.Json;

namespace Server
{
    /// <summary>
    /// A client connection; UserId is set once the account has logged in.
    /// </summary>
    public class Session
    {
        public INetConnection Connection { get; }
        public int UserId { get; set; }

        /// <summary>
        /// When the account logged in on this connection (UTC); counts toward a minor's play time.
        /// </summary>
        public DateTime LoginTime { get; set; }

        public Session(INetConnection connection)
        {
            Connection = connection;
        }

        public void Send<T>(T message) where T : struct
        {
            try
            {
                NetPackage.ToBytes(message, UserId, true, Connection.Send);
            }
            catch (Exception) when (!Connection.Connected)
            {
                // The connection closed on its own thread while this was being sent.
            }
        }
    }

    public partial class GameServerHost
    {
        private readonly ServerSettings _settings;
        private readonly HttpListener _http = new HttpListener();
        private readonly TcpNetServer _game = new TcpNetServer();
        private readonly Dictionary<Type, Action<Session, NetPackage>> _handlers = new Dictionary<Type, Action<Session, NetPackage>>();
        private readonly List<Session> _sessions = new List<Session>();
        private readonly object _lock = new object();

        public int HttpPort { get; private set; }
        public int GamePort => _game.LocalEndPoint.Port;
        public string BaseUrl => $"http://127.0.0.1:{HttpPort}/";
        public string LiveConfigUrl => BaseUrl + "live/config";
        public Live.Models.ClientConfig ClientConfig => _settings.ClientConfig;

        /// <summary>
        /// The operation reports received, as their query strings.
        /// </summary>
        public List<string> Reports { get; } = new List<string>();

        public GameServerHost(ServerSettings settings)
        {
            _settings = settings;
            RegisterHandlers();
        }

        public void Start()
        {
            RebuildResources();
            HttpPort = _settings.HttpPort != 0 ? _settings.HttpPort : FreePort();
            _http.Prefixes.Add(BaseUrl);
            _http.Start();
            Task.Run(ServeHttp);

            _game.OnAddConnection += (server, connection) =>
            {
                var session = new Session(connection);
                lock (_lock)
                    _sessions.Add(session);
                connection.OnReceive += (c, bytes) => Dispatch(session, bytes);
                connection.OnDisconnected += c =>
                {
                    lock (_lock)
                    {
                        _sessions.Remove(session);
                        SessionClosed(session);
                    }
                };
            };
            _game.Start("127.0.0.1", _settings.GamePort);
        }

        public void Stop()
        {
            _game.Stop();
            _http.Close();
        }

        /// <summary>
        /// Registers the handler of one request; handlers run one at a time.
        /// </summary>
        private void On<T>(Action<Session, T> handler) where T : struct
        {
            _handlers[typeof(T)] = (session, package) => handler(session, package.GetMessage<T>());
        }

        /// <summary>
        /// Sends a notification to every connected session (for tests and tools).
        /// </summary>
        public void NotifyAll<T>(T message) where T : struct
        {
            lock (_lock)
            {
                foreach (var session in _sessions)
                    session.Send(message);
            }
        }

        /// <summary>
        /// Sends a notification to every session of a user.
        /// </summary>
        private void SendTo<T>(int userId, T message) where T : struct
        {
            foreach (var session in _sessions)
            {
                if (session.UserId == userId)
                    session.Send(message);
            }
        }

        private void Dispatch(Session session, ArraySegment<byte> bytes)
        {
            if (!NetPackage.FromBytes(ref bytes, true, out var package))
                return;
            using (package)
            {
                lock (_lock)
                {
                    if (_handlers.TryGetValue(package.MessageType, out var handler))
                        handler(session, package);
                    else
                        Console.WriteLine("No handler for " + package.MessageType?.Name);
                }
            }
        }

        private async Task ServeHttp()
        {
            while (_http.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _http.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => ServeHttp(context));
            }
        }

        private void ServeHttp(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (ServeResource(context, path))
                return;
            byte[] body = null;
            if (path == "/live/config")
            {
                body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(LiveConfig()));
            }
            else if (path == "/report")
            {
                lock (Reports)
                    Reports.Add(context.Request.Url.Query);
                body = new byte[0];
            }
            else
            {
                body = ServeImage(context, path);
            }

            context.Response.StatusCode = body != null ? 200 : 404;
            if (body != null)
                context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private Live.Models.ClientConfig LiveConfig()
        {
            var config = _settings.ClientConfig;
            config.AgentUrls = new[] { $"tcp://127.0.0.1:{GamePort}" };
            config.ResourceUrl = ResourceUrl;
            config.ImageUrl = BaseUrl + "images/";
            config.UploadImageUrl = BaseUrl + "upload";
            config.ReportOperationUrl = BaseUrl + "report";
            return config;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
