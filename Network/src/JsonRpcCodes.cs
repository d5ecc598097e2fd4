/*
 * Holds the JSON-RPC error codes used by the server and maps each one to the English message text
 * written into error responses.
 */
namespace Network
{
    /// <summary>
    /// 错误状态取值范围在-32768和-32000之间
    /// ref: https://learn.microsoft.com/en-us/dotnet/api/microsoft.aspnetcore.jsonrpc.jsonrpccodes?view=aspnetcore-7.0
    /// 一些设计建议
    /// ref: https://stackoverflow.com/a/48565153/1796062
    /// </summary>
    public static class JsonRpcCodes
    {
        /// <summary>
        /// 无效请求
        /// </summary>
        public const int InvalidRequest = -32600;

        /// <summary>
        /// 找不到方法
        /// </summary>
        public const int MethodNotFound = -32601;

        /// <summary>
        /// 参数不匹配
        /// </summary>
        public const int InvalidParams = -32602;

        /// <summary>
        /// 内部错误
        /// </summary>
        public const int InternalError = -32603;

        /// <summary>
        /// 解析错误
        /// </summary>
        public const int ParseError = -32700;

        /// <summary>
        /// Any code not listed, including application codes inside the reserved range, maps to an
        /// empty string. SetErrorResponse then writes an empty message for it.
        /// </summary>
        public static string ToString(int code)
        {
            switch (code)
            {
                case InvalidRequest:
                    return "Invalid request";
                case MethodNotFound:
                    return "Method not found";
                case InvalidParams:
                    return "Invalid params";
                case InternalError:
                    return "Internal error";
                case ParseError:
                    return "Parse error";
            }

            return string.Empty;
        }
    }
}
