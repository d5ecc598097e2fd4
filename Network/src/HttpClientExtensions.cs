/*
 * Adds HttpClient helpers that send a GET, or a POST with a string body, and return the response
 * body as a string. Each helper disposes the response message once the body has been read.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Network
{
    /// <summary>
    /// ref: https://devblogs.microsoft.com/aspnet/httpclient-connection-pooling-in-net-core/
    /// 建议只使用一个静态或单例的HttpClient实例
    /// 
    /// HttpClientFactory
    /// ref: https://learn.microsoft.com/en-us/dotnet/core/extensions/httpclient-factory
    /// </summary>
    public static class HttpClientExtensions
    {
        public static async Task<string> GetStringAsync(this HttpClient httpClient, string url, CancellationToken cancellationToken)
        {
            // Unlike HttpClient.GetStringAsync, no success check is made, so the body of an error
            // response such as a 404 is returned as text.
            using (var message = await httpClient.GetAsync(url, cancellationToken))
            {
                return await message.Content.ReadAsStringAsync();
            }
        }

        public static async Task<string> PostStringAsync(this HttpClient httpClient, string url, string data, string mediaType = null)
        {
            // Without a media type, StringContent keeps its default text/plain content type with
            // the UTF-8 charset. Setting a media type replaces the whole header, so the charset
            // parameter is dropped.
            var content = new StringContent(data, Encoding.UTF8);
            if (string.IsNullOrEmpty(mediaType) == false)
            {
                // An invalid media type string makes MediaTypeHeaderValue throw before any request
                // is sent.
                content.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
            }

            using (var message = await httpClient.PostAsync(url, content))
            {
                return await message.Content.ReadAsStringAsync();
            }
        }

        /// <summary>
        /// Works like the overload above, but passes the cancellation token to PostAsync, and
        /// mediaType has no default here.
        /// </summary>
        public static async Task<string> PostStringAsync(this HttpClient httpClient, string url, string data, string mediaType, CancellationToken cancellationToken)
        {
            var content = new StringContent(data, Encoding.UTF8);
            if (string.IsNullOrEmpty(mediaType) == false)
            {
                content.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
            }

            using (var message = await httpClient.PostAsync(url, content, cancellationToken))
            {
                return await message.Content.ReadAsStringAsync();
            }
        }
    }
}
