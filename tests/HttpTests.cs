/*
 * Tests the client's HTTP pieces (the JSON-RPC client and server, WebClient and FileDownloader)
 * against a loopback listener that `LoopbackHttp` opens on a free port. Each test hands it a
 * handler that shapes the answer, fires a request, then pumps `TestHost` until the callback has
 * set a local. That local is then checked. Results arrive through callbacks, so every assertion on
 * them waits behind a `TestHost.Pump` condition.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Network;
using WebClient = Network.WebClient;
using WebRequest = Network.WebRequest;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A loopback HTTP listener that hands each request to a handler until disposed.
    /// </summary>
    internal sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public string Url { get; }

        public LoopbackHttp(Func<HttpListenerContext, Task> handler)
        {
            // `HttpListener` prefixes must end in a slash, so the URL carries one, and the tests
            // append paths such as "config" directly.
            Url = $"http://127.0.0.1:{NetworkTests.FreeTcpPort()}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // The accept loop runs on a background task so the constructor returns at once. Each
            // context is passed to the handler on its own task, so a slow handler does not hold up
            // the next request.
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    _ = Task.Run(() => handler(context));
                }
            });
        }

        /// <summary>
        /// Closing the listener makes `IsListening` false, which ends the accept loop.
        /// </summary>
        public void Dispose() => _listener.Close();
    }

    [Collection(ClientCollection.Name)]
    public class HttpTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the host is booted before each one.
        /// </summary>
        public HttpTests() => TestHost.Boot();

        [Fact]
        public void JsonRpcClientCallsTheServerAndGetsItsErrorCodes()
        {
            var rpc = new JsonRpcServer();
            // Arguments arrive as JSON tokens and are cast to int. A call with 2 and 3 answers 5.
            rpc.RegisterMethodHandler("add", context => context.SetResultResponse((int)context.Args[0] + (int)context.Args[1]));
            // This handler throws. The client's error callback receives `ParseError` for it, as
            // checked below.
            rpc.RegisterMethodHandler("fail", context => throw new InvalidOperationException("handler failed"));
            using var http = new LoopbackHttp(async context =>
            {
                var request = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                // `Call` takes the raw request text and returns the whole response text, which is
                // written back as UTF-8.
                var answer = Encoding.UTF8.GetBytes(rpc.Call(request));
                await context.Response.OutputStream.WriteAsync(answer);
                context.Response.Close();
            });
            var client = new JsonRpcClient(http.Url);

            JToken result = null;
            client.Call(1, "add", new object[] { 2, 3 }, r => result = r);
            Assert.True(TestHost.Pump(() => result != null));
            Assert.Equal(5, (int)result);

            int code = 0;
            // No result callback is given. Only the error callback sets `code`, and zero marks
            // "not yet answered".
            client.Call(2, "missing", new object[0], null, (c, message) => code = c);
            Assert.True(TestHost.Pump(() => code != 0));
            Assert.Equal(JsonRpcCodes.MethodNotFound, code);

            code = 0;
            client.Call(3, "fail", new object[0], null, (c, message) => code = c);
            Assert.True(TestHost.Pump(() => code != 0));
            Assert.Equal(JsonRpcCodes.ParseError, code);

            code = 0;
            // A fresh free port has no listener, so the connection fails and the client reports
            // `InternalError`.
            new JsonRpcClient($"http://127.0.0.1:{NetworkTests.FreeTcpPort()}/").Call(4, "add", new object[] { 1, 1 }, null, (c, message) => code = c);
            Assert.True(TestHost.Pump(() => code != 0));
            Assert.Equal(JsonRpcCodes.InternalError, code);
        }

        [Fact]
        public void ServerAnswersRequestsWithoutAMethodAsParseErrors()
        {
            // The request has an id but no method.
            var answer = JObject.Parse(new JsonRpcServer().Call("{\"id\":9}"));
            Assert.Equal(JsonRpcCodes.ParseError, (int)answer["error"]["code"]);
            Assert.Null(answer["id"]);
        }

        [Fact]
        public void WebClientReportsOnlyASuccessfulStatus()
        {
            using var http = new LoopbackHttp(async context =>
            {
                // The status is 200 only for path "/config" with header Token equal to "t". The
                // body is the same either way, so a null body on failure comes from the client,
                // not the server.
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/config" && context.Request.Headers["Token"] == "t" ? 200 : 404;
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes("{\"IsRunning\":true}"));
                context.Response.Close();
            });

            (bool Success, string Body)? got = null;
            var request = new WebRequest { Url = http.Url + "config", Headers = new() { ["Token"] = "t" } };
            WebClient.Get(request, (success, body) => got = (success, body));
            Assert.True(TestHost.Pump(() => got != null));
            Assert.Equal((true, "{\"IsRunning\":true}"), got.Value);

            got = null;
            // The path "other" gets a 404. With `IgnoreException` set, the callback still runs,
            // with (false, null).
            WebClient.Post(new WebRequest { Url = http.Url + "other", RequestData = "{}", IgnoreException = true }, (success, body) => got = (success, body));
            Assert.True(TestHost.Pump(() => got != null));
            Assert.Equal((false, (string)null), got.Value);
        }

        [Fact]
        public void FileDownloaderSavesTheFileAndRemovesAPartialOne()
        {
            // A fixed seed makes the 100000 bytes the same on every run.
            var content = new byte[100000];
            new Random(1).NextBytes(content);
            using var http = new LoopbackHttp(async context =>
            {
                // The full length is declared even for "/broken", so the download that stops after
                // 1000 bytes is short of its declared size.
                context.Response.ContentLength64 = content.Length;
                if (context.Request.Url.AbsolutePath == "/broken")
                {
                    await context.Response.OutputStream.WriteAsync(content, 0, 1000);
                    await context.Response.OutputStream.FlushAsync();
                    context.Response.Abort();
                    return;
                }
                await context.Response.OutputStream.WriteAsync(content);
                context.Response.Close();
            });
            // A unique temp path keeps runs from seeing each other's files.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");

            var downloader = new FileDownloader();
            var succeeded = false;
            var failed = false;
            downloader.OnDownloadSuccess += d => succeeded = true;
            downloader.OnDownloadFail += d => failed = true;
            Assert.True(downloader.Start(http.Url + "file", path));
            // While a download is running, a second `Start` on the same downloader is refused.
            Assert.False(downloader.Start(http.Url + "file", path));
            Assert.True(TestHost.Pump(() => succeeded || failed));
            Assert.True(succeeded);
            Assert.Equal(100, downloader.DownloadedPercent);
            Assert.Equal(content, File.ReadAllBytes(path));

            // The same downloader and path are reused, so the earlier complete file must be gone
            // after this failure.
            Assert.True(downloader.Start(http.Url + "broken", path));
            Assert.True(TestHost.Pump(() => failed));
            Assert.False(File.Exists(path));
            Assert.False(downloader.IsDownloading);
        }

        [Fact]
        public void FileDownloaderFailsOnAnErrorStatusAndKeepsNoFile()
        {
            using var http = new LoopbackHttp(async context =>
            {
                context.Response.StatusCode = 404;
                await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes("not found"));
                context.Response.Close();
            });
            // A fresh temp path, so any file found there afterwards could only have come from this
            // download.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");

            var downloader = new FileDownloader();
            bool? succeeded = null;
            downloader.OnDownloadSuccess += d => succeeded = true;
            downloader.OnDownloadFail += d => succeeded = false;
            Assert.True(downloader.Start(http.Url + "missing", path));
            Assert.True(TestHost.Pump(() => succeeded != null));
            // A 404 counts as a failure even though the server sent a body.
            Assert.False(succeeded);
            Assert.False(File.Exists(path));
        }
    }
}
