/*
 * Dispatches JSON-RPC request strings to handlers registered by method name and returns the
 * response as a JSON string. Call parses the request and lets the matching handler fill a
 * JsonRpcContext. It then copies the request id into the response and overwrites the jsonrpc
 * member with Version.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json.Linq;

namespace Network
{
    public class JsonRpcServer
    {
        private readonly Dictionary<string, Action<JsonRpcContext>> _handlers = new Dictionary<string, Action<JsonRpcContext>>();

        public string Version { get; }

        public JsonRpcServer(string version = "2.0")
        {
            Version = version;
        }

        public string Call(string requestJson)
        {
            var context = new JsonRpcContext();

            try
            {
                var request = JObject.Parse(requestJson);
                var method = (string)request["method"];

                // A missing "method" makes the key null, which the dictionary rejects with an
                // exception. Such a request is therefore answered as a parse error, not as method
                // not found.
                if (_handlers.TryGetValue(method, out var handler))
                {
                    var args = request["params"];
                    context.Args = args;
                    handler(context);
                }
                else
                {
                    context.SetErrorResponse(JsonRpcCodes.MethodNotFound);
                }

                // Example: {"method":"sum","params":[1,2],"id":3} with a handler that sets the
                // result 3 yields jsonrpc, result 3 and id 3.
                context.Response["id"] = request["id"];
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by the handler, is logged and reported as a
                // parse error, and that response carries no id.
                Singleton<Logger>.Instance.LogException(e);

                context.SetErrorResponse(JsonRpcCodes.ParseError);
            }

            context.Response["jsonrpc"] = Version;

            return context.Response.ToString();
        }

        /// <summary>
        /// Dictionary.Add throws on a method name that is already registered, so unregister the old
        /// handler first to replace it.
        /// </summary>
        public void RegisterMethodHandler(string method, Action<JsonRpcContext> handler)
        {
            _handlers.Add(method, handler);
        }

        public void UnregisterMethodHandler(string method)
        {
            // Removing a name that is not registered does nothing.
            _handlers.Remove(method);
        }
    }
}
