// Stand-in for the HttpClientFactoryLite library (not served here): hands out clients that share one handler.
using System.Net.Http;

namespace HttpClientFactoryLite
{
    public class HttpClientFactory
    {
        private readonly HttpMessageHandler _handler = new HttpClientHandler();

        /// <summary>
        /// Disposing the client leaves the shared handler and its connections alive.
        /// </summary>
        public HttpClient CreateClient(string name)
        {
            return new HttpClient(_handler, disposeHandler: false);
        }
    }
}
