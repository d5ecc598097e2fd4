/*
 * Sends one HTTP request through a single shared HttpClient and reports the outcome later. Get and
 * Post only choose the method; Send builds the message, awaits the answer and then posts the
 * callback to the MessageLooper rather than running it on the thread that finished the request.
 * Send is async void, so callers cannot await it and never see its exceptions; each failure is
 * caught and becomes success false.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common;

namespace Network
{
    /// <summary>
    /// Asynchronous HTTP GET and POST. The callback runs on the MessageLooper with (true, body) for
    /// a 2xx answer and (false, null) for any other answer or a failure.
    /// </summary>
    public static class WebClient
    {
        /// <summary>
        /// One client serves all requests, so connections are reused rather than opened per call.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        public static void Get(WebRequest request, Action<bool, string> callback = null, CancellationToken cancellationToken = default)
        {
            Send(HttpMethod.Get, request, callback, cancellationToken);
        }

        public static void Post(WebRequest request, Action<bool, string> callback = null, CancellationToken cancellationToken = default)
        {
            Send(HttpMethod.Post, request, callback, cancellationToken);
        }

        private static async void Send(HttpMethod method, WebRequest request, Action<bool, string> callback, CancellationToken cancellationToken)
        {
            var success = false;
            string responseData = null;

            try
            {
                using (var message = new HttpRequestMessage(method, request.Url))
                {
                    if (method == HttpMethod.Post)
                    {
                        // A POST always carries a body: a null RequestData is sent as an empty
                        // UTF-8 string.
                        message.Content = new StringContent(request.RequestData ?? string.Empty, Encoding.UTF8);
                        // Without a ContentType the StringContent keeps its default text/plain
                        // type.
                        if (string.IsNullOrEmpty(request.ContentType) == false)
                        {
                            message.Content.Headers.ContentType = new MediaTypeHeaderValue(request.ContentType);
                        }
                    }

                    if (request.Headers != null)
                    {
                        foreach (var header in request.Headers)
                        {
                            // TryAddWithoutValidation skips format checks and returns false
                            // instead of throwing, so a header it rejects, such as Content-Type
                            // given here as a request header, is dropped without notice.
                            message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }

                    using (var response = await _httpClient.SendAsync(message, cancellationToken))
                    {
                        success = response.IsSuccessStatusCode;
                        if (success)
                        {
                            responseData = await response.Content.ReadAsStringAsync();
                        }
                        else if (request.IgnoreException == false)
                        {
                            // A non-2xx answer leaves responseData null even if the server sent a
                            // body.
                            Singleton<Logger>.Instance.LogError("Web request {0} failed: {1}", request.Url, (int)response.StatusCode);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A cancelled token ends the await with OperationCanceledException, so
                // cancellation also reaches the callback as (false, null) and is logged unless
                // IgnoreException is set.
                success = false;
                if (request.IgnoreException == false)
                {
                    Singleton<Logger>.Instance.LogException(e);
                }
            }

            if (callback != null)
            {
                // The lambda reads success and responseData after both are final, when the looper
                // runs it.
                Singleton<MessageLooper>.Instance.Post(() => callback(success, responseData));
            }
        }
    }
}
