using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// One HTTP request for WebClient. RequestData is the POST body; a request with
    /// IgnoreException set logs nothing when it fails.
    /// </summary>
    public class WebRequest
    {
        public string Url { get; set; }
        public string RequestData { get; set; }
        public string ContentType { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public bool IgnoreException { get; set; }
    }
}
