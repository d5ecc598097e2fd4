/*
 * Carries one call's params to a method handler and holds the response object that the handler
 * builds.
 */
using Newtonsoft.Json.Linq;

namespace Network
{
    public class JsonRpcContext
    {
        public JToken Args { get; internal set; }

        /// <summary>
        /// Each Set method replaces the whole object. A handler that sets neither leaves it null,
        /// and the server then fails when it adds the id and answers with a parse error.
        /// </summary>
        public JObject Response { get; private set; }

        /// <summary>
        /// A null result is written as a JSON null "result" member, so the response still counts as
        /// a success response.
        /// </summary>
        public void SetResultResponse(object result)
        {
            Response = new JObject
            {
                ["jsonrpc"] = "2.0",
                ["result"] = result != null ? JToken.FromObject(result) : null
            };
        }

        public void SetErrorResponse(int code)
        {
            Response = new JObject
            {
                ["jsonrpc"] = "2.0",
                ["error"] = new JObject
                {
                    ["code"] = code,
                    ["message"] = JsonRpcCodes.ToString(code)
                }
            };
        }
    }
}
