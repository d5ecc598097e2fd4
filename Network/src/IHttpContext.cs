/*
 * Describes one HTTP request and its response as a single context. Handlers read the method, URL,
 * query, headers and decoded body from it, then answer through the same object by writing a string
 * body and setting a status code.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace Network
{
    public interface IHttpContext
    {
        string RemoteRealIp { get; }  // 仅作展示用，可伪造，http代理也可破坏
        IPEndPoint RemoteEndPoint { get; }  // 远方端点
        IPEndPoint LocalEndPoint { get; }  // 本地端点

        string RequestMethod { get; }  // Http请求方法
        System.Uri RequestUrl { get; }  // Http请求路径
        string RequestData { get; }  // Http请求，如果是GET可无此数据
        System.Text.Encoding RequestDataEncoding { get; }  // Http请求时解码数据用的文本编码
        NameValueCollection RequestQueryParams { get; }  // Http请求查询参数
        NameValueCollection RequestHeaders { get; }  // Http请求头

        NameValueCollection ResponseHeaders { get; }  // Http返回头
        Encoding ResponseDataEncoding { get; }  // Http返回编码

        void WriteResponseData(string responseData);  // 返回数据
        /// <summary>
        /// StatusDescription defaults to an empty string when only a code is passed.
        /// </summary>
        void SetResponseStatusCode(int StatusCode, string StatusDescription = "");  // 返回状态码
    }
}
