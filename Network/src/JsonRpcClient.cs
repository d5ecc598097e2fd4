/*
 * Builds JSON-RPC requests, posts them as compact JSON to a fixed URL through WebClient.Post, and
 * turns each reply into one callback: the result token on success, or a code and message on
 * failure. The two Call overloads differ only in how "params" is built, and both hand the request
 * to SendRequest. Url and Version are set once in the constructor and read on every call. Both
 * callbacks are optional; if one is null, that outcome is dropped.
 */
using System;
using Common;
using Newtonsoft.Json.Linq;

namespace Network
{
    public class JsonRpcClient
    {
        public string Url { get; }
        public string Version { get; }

        /// <summary>
        /// The version defaults to "2.0" and is sent as the "jsonrpc" member of every request.
        /// </summary>
        public JsonRpcClient(string url, string version = "2.0")
        {
            Url = url;
            Version = version;
        }

        /// <summary>
        /// params is sent as a JSON array of args. The id may be any JSON-serializable value.
        /// </summary>
        public void Call(object id, string method, object[] args, Action<JToken> successed = null, Action<int, string> failed = null)
        {
            // Each element of args becomes one array item, so args { 1, "a" } is sent as
            // "params":[1,"a"].
            var rpc = new JObject
            {
                ["method"] = method,
                ["params"] = new JArray(args),
                ["id"] = JToken.FromObject(id),
                ["jsonrpc"] = Version
            };

            var webRequest = new WebRequest
            {
                Url = Url,
                RequestData = rpc.ToString(Newtonsoft.Json.Formatting.None),
                ContentType = "application/json"
            };

            SendRequest(webRequest, successed, failed);
        }

        /// <summary>
        /// args is serialized as one value, typically an object whose properties become named
        /// params.
        /// </summary>
        public void Call(object id, string method, object args, Action<JToken> successed = null, Action<int, string> failed = null)
        {
            var rpc = new JObject
            {
                ["method"] = method,
                ["params"] = JToken.FromObject(args),
                ["id"] = JToken.FromObject(id),
                ["jsonrpc"] = Version,
            };

            var webRequest = new WebRequest
            {
                Url = Url,
                RequestData = rpc.ToString(Newtonsoft.Json.Formatting.None),
                ContentType = "application/json"
            };

            SendRequest(webRequest, successed, failed);
        }

        private void SendRequest(WebRequest webRequest, Action<JToken> successed, Action<int, string> failed)
        {
            // Everything inside is guarded, so malformed reply text reaches the caller as
            // ParseError rather than as an exception.
            WebClient.Post(webRequest, (success, responseData) =>
            {
                try
                {
                    // A transport failure is reported as InternalError because no JSON-RPC error
                    // came back.
                    if (success == false)
                    {
                        int commandError = JsonRpcCodes.InternalError;
                        failed?.Invoke(commandError, JsonRpcCodes.ToString(commandError));
                        return;
                    }

                    // A non-null "error" member wins over "result". A reply with neither is treated
                    // as a parse error.
                    var json = JObject.Parse(responseData);
                    var jError = json.GetValue("error");
                    if (jError != null && jError.Type != JTokenType.Null)
                    {
                        // If "code" is missing or not numeric, the cast throws, and the catch
                        // below reports ParseError instead of the server's error.
                        failed?.Invoke((int)jError["code"], (string)jError["message"]);
                        return;
                    }

                    var jResult = json.GetValue("result");
                    // A "result" of JSON null still counts as present, so successed receives a
                    // null-typed token.
                    if (jResult != null)
                    {
                        successed?.Invoke(jResult);
                    }
                    else
                    {
                        int commandError = JsonRpcCodes.ParseError;
                        failed?.Invoke(commandError, JsonRpcCodes.ToString(commandError));
                    }
                }
                catch(Exception e)
                {
                    // The exception is logged because the caller only sees the generic code and
                    // message.
                    Singleton<Logger>.Instance.LogException(e);
                    int commandError = JsonRpcCodes.ParseError;
                    failed?.Invoke(commandError, JsonRpcCodes.ToString(commandError));
                }
            });
        }
    }
}
