/*
 * Tests the client transports against real loopback servers: TCP, KCP and WebSocket. A separate
 * class tests the KCP command framing on two in-memory Kcp instances. ServeEcho installs an echo
 * handler that decodes each package and answers with its text reversed. RoundTrip connects a
 * service for a URL, sends "hello", waits for the answer and disconnects. Every wait goes through
 * TestHost.Pump, which runs the client loop until a condition holds or time runs out.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Network;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tests share the client singletons and static package key, so they run one after another.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class NetworkTests
    {
        public NetworkTests() => TestHost.Boot();

        /// <summary>
        /// A server that decodes each package and answers with the text reversed.
        /// </summary>
        private static void ServeEcho(INetServer server)
        {
            // The handler is attached to each connection as it is added, so every client that
            // connects gets the echo.
            server.OnAddConnection += (s, connection) => connection.OnReceive += (c, bytes) =>
            {
                // The true flag is the same one the client's own packages are encoded with. A
                // package that fails to decode is dropped without an answer.
                if (NetPackage.FromBytes(ref bytes, true, out var package))
                {
                    // The package is disposed once the answer has been encoded.
                    using (package)
                    {
                        var text = package.GetMessage<EchoMsg>().Text.ToCharArray();
                        Array.Reverse(text);
                        // The answer carries the request's UserId, and the encoded bytes go
                        // straight to the connection's Send.
                        NetPackage.ToBytes(new EchoMsg { Text = new string(text) }, package.UserId, true, c.Send);
                    }
                }
            };
        }

        /// <summary>
        /// Sends through the client service the URL's scheme picks, as NetClientServiceManager.Connect
        /// does, on a service of the test's own (the game keeps the manager's connection).
        /// </summary>
        private static string RoundTrip(string url)
        {
            // The URL's scheme ("tcp", "kcp" or "ws") chooses the service the factory creates.
            var service = NetClientServiceFactory.Create(new Uri(url).Scheme);
            string answer = null;
            var connected = false;
            service.OnConnected += s => connected = true;
            service.OnDisconnected += s => connected = false;
            service.OnHandlePackage += (s, package) => answer = package.GetMessage<EchoMsg>().Text;
            service.Connect(url);
            // The send is not attempted until the connected event has fired.
            Assert.True(TestHost.Pump(() => connected), "not connected to " + url);
            Assert.True(service.Send(new EchoMsg { Text = "hello" }));
            Assert.True(TestHost.Pump(() => answer != null), "no answer from " + url);
            // The test waits for the disconnected event, so each test ends with its service
            // closed.
            service.Disconnect();
            Assert.True(TestHost.Pump(() => !connected));
            return answer;
        }

        [Fact]
        public void TcpClientGetsTheServersDecodedAnswer()
        {
            var server = new TcpNetServer();
            ServeEcho(server);
            // Port 0 lets the operating system choose a free port, which LocalEndPoint then
            // reports.
            server.Start("127.0.0.1", 0);
            try
            {
                // "hello" comes back reversed as "olleh", which shows the server decoded the
                // package and the client decoded the answer.
                Assert.Equal("olleh", RoundTrip($"tcp://127.0.0.1:{server.LocalEndPoint.Port}"));
            }
            finally
            {
                // The server is stopped even when the round trip fails.
                server.Stop();
            }
        }

        [Fact]
        public void KcpClientGetsTheServersDecodedAnswer()
        {
            var server = new KcpNetServer();
            ServeEcho(server);
            server.Start("127.0.0.1", 0);
            try
            {
                Assert.Equal("olleh", RoundTrip($"kcp://127.0.0.1:{server.LocalEndPoint.Port}"));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void KcpClientReportsAndLogsAFailedConnect()
        {
            var client = new KcpNetClient();
            var (connected, disconnected) = (false, false);
            // A concurrent queue holds the logs, since the logger may write from a thread other
            // than the test's.
            var logs = new System.Collections.Concurrent.ConcurrentQueue<string>();
            Action<Logger, LogType, string> onLog = (l, type, log) => logs.Enqueue(log);
            client.OnConnected += c => connected = true;
            client.OnDisconnected += c => disconnected = true;
            Singleton<Logger>.Instance.OnWriteLog += onLog;
            try
            {
                // Names under .invalid never resolve, so the connect has to fail.
                client.Connect("nohost.invalid", 7000);
                // Pump waits up to 5000 for the disconnected event and a log that names
                // SocketException.
                Assert.True(TestHost.Pump(() => disconnected && logs.Any(l => l.Contains(nameof(System.Net.Sockets.SocketException))), 5000));
                // A failed connect must never raise the connected event.
                Assert.False(connected);
            }
            finally
            {
                // The handler is removed from the shared logger so it does not outlive this test.
                Singleton<Logger>.Instance.OnWriteLog -= onLog;
            }
        }

        [Fact]
        public async Task WebSocketClientGetsItsPackageBack()
        {
            // The port is picked before the listener starts, because HttpListener needs a fixed
            // prefix.
            var port = FreeTcpPort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var serverTask = Task.Run(async () =>
            {
                // The server takes a single connection and a single message.
                var context = await listener.GetContextAsync();
                var ws = (await context.AcceptWebSocketAsync(null)).WebSocket;
                var buffer = new byte[65536];
                var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                // The received bytes are sent back unchanged as one binary frame.
                await ws.SendAsync(new ArraySegment<byte>(buffer, 0, result.Count), WebSocketMessageType.Binary, true, CancellationToken.None);
            });

            // The server only echoes, so the client decodes its own package and gets "hello" back,
            // not reversed.
            Assert.Equal("hello", RoundTrip($"ws://127.0.0.1:{port}/"));
            // WaitAsync makes the test fail after ten seconds if the server task hangs, instead of
            // waiting forever.
            await serverTask.WaitAsync(TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void WebSocketClientConnectsAgainAfterAFailedConnect()
        {
            var port = FreeTcpPort();
            var client = new WsNetClient();
            var connected = false;
            var disconnected = false;
            client.OnConnected += c => connected = true;
            client.OnDisconnected += c => disconnected = true;
            // Nothing listens on the port yet, so this first connect fails.
            client.Connect($"ws://127.0.0.1:{port}/");
            Assert.True(TestHost.Pump(() => disconnected), "a failed connect is not reported");

            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // This server accepts the second connect and reads one message. Nothing awaits the
            // task.
            _ = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var ws = (await context.AcceptWebSocketAsync(null)).WebSocket;
                await ws.ReceiveAsync(new ArraySegment<byte>(new byte[1024]), CancellationToken.None);
            });
            // The flag is reset so the final wait sees only the disconnect that follows a
            // successful connect.
            disconnected = false;
            client.Connect($"ws://127.0.0.1:{port}/");
            // The same client object must connect after its failed attempt.
            Assert.True(TestHost.Pump(() => connected), "not connected after a failed connect");
            client.Disconnect();
            Assert.True(TestHost.Pump(() => disconnected));
        }

        [Fact]
        public void PackageFailsToDecryptWithAnotherKey()
        {
            // NetPackage.Key is static, so the old key is saved for the finally block.
            var key = NetPackage.Key;
            // The callback copies the encoded bytes into an array of the test's own.
            var bytes = NetPackage.ToBytes(new EchoMsg { Text = "secret" }, 7, true, b => b.AsSpan().ToArray());
            try
            {
                NetPackage.Key = System.Text.Encoding.ASCII.GetBytes("ANOTHER_32_BYTE_KEY_FOR_THE_TEST");
                var segment = new ArraySegment<byte>(bytes);
                // The package, encrypted under the old key, must not decode under the new one.
                Assert.False(NetPackage.FromBytes(ref segment, true, out _));
            }
            finally
            {
                // The key is put back even if the assertion fails, so later tests encode with the
                // usual key.
                NetPackage.Key = key;
            }

            var again = new ArraySegment<byte>(bytes);
            // With the key restored, the same bytes decode again, so the failure came from the key
            // alone. The user id, message type and text all come back.
            Assert.True(NetPackage.FromBytes(ref again, true, out var package));
            using (package)
            {
                Assert.Equal(7, package.UserId);
                Assert.Equal(typeof(EchoMsg), package.MessageType);
                Assert.Equal("secret", package.GetMessage<EchoMsg>().Text);
            }
        }

        internal static int FreeTcpPort()
        {
            // Binding to port 0 gets a free port from the operating system. Stopping the listener
            // frees the port again for the caller.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

namespace Tests
{
    /// <summary>
    /// This class is the sender's output callback, so its Output method carries every segment the
    /// sender flushes.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class KcpNetProtocolTests : System.Net.Sockets.Kcp.IKcpCallback
    {
        private readonly System.Net.Sockets.Kcp.Kcp _sender;
        private class Drop : System.Net.Sockets.Kcp.IKcpCallback
        {
            /// <summary>
            /// The receiver's own output, such as acknowledgements, is dropped, and only its buffer
            /// is disposed.
            /// </summary>
            public void Output(System.Buffers.IMemoryOwner<byte> buffer, int avalidLength) => buffer.Dispose();
        }

        /// <summary>
        /// Sender and receiver use the same conversation id, 1, so the receiver accepts the
        /// sender's segments.
        /// </summary>
        private readonly System.Net.Sockets.Kcp.Kcp _receiver = new System.Net.Sockets.Kcp.Kcp(1, new Drop());

        public KcpNetProtocolTests()
        {
            _sender = new System.Net.Sockets.Kcp.Kcp(1, this);
            // KCP's no-delay settings make the sender flush segments with little waiting.
            _sender.NoDelay(1, 10, 2, 1);
        }

        public void Output(System.Buffers.IMemoryOwner<byte> buffer, int avalidLength)
        {
            // Each flushed segment goes straight into the receiver's input, and the buffer is then
            // disposed.
            using (buffer)
                _receiver.Input(buffer.Memory.Span.Slice(0, avalidLength));
        }

        [Fact]
        public void CommandFramesArriveWholeAndACorruptOneIsRefused()
        {
            var body = new ArraySegment<byte>(System.Text.Encoding.UTF8.GetBytes("payload"));
            Assert.True(KcpNetProtocol.SendCommand(_sender, KcpNetCommandId.Transfer, ref body));
            // The flush pushes the queued frame through Output into the receiver before the read
            // below.
            _sender.SafeFlush();
            // A well-formed command arrives whole, with its id and the body "payload".
            Assert.True(KcpNetProtocol.ReceiveCommand(_receiver, out var id, out var received));
            Assert.Equal(KcpNetCommandId.Transfer, id);
            Assert.Equal("payload", System.Text.Encoding.UTF8.GetString(received));

            // id, body size 3, body, then a checksum that does not match
            _sender.Send(new byte[] { KcpNetCommandId.Transfer, 3, 0, 0, 0, 1, 2, 3, 0, 0, 0, 0 });
            _sender.SafeFlush();
            // A checksum that does not match makes ReceiveCommand refuse the frame.
            Assert.False(KcpNetProtocol.ReceiveCommand(_receiver, out _, out _));

            // a body size larger than the frame
            _sender.Send(new byte[] { KcpNetCommandId.Heartbeat, 99, 0, 0, 0, 0, 0, 0, 0 });
            _sender.SafeFlush();
            // A body size larger than the frame is refused too.
            Assert.False(KcpNetProtocol.ReceiveCommand(_receiver, out _, out _));
        }
    }
}
