/*
 * Splits "host:port" strings, and builds them back from a host and port or from an IPEndPoint.
 */
using System;
using System.Net;

namespace Network
{
    public static class HostPort
    {
        public static bool Parse(string hostPort, out string host, out int port)
        {
            if (string.IsNullOrEmpty(hostPort) == false)
            {
                // The last colon is used so that hosts containing colons survive. "[::1]:80" gives
                // host "[::1]" and port 80, and "::1:80" gives "::1" and 80.
                var index = hostPort.LastIndexOf(':');
                // A leading colon, as in ":80", means there is no host, so parsing fails.
                if (index > 0)
                {
                    host = hostPort.Substring(0, index);

                    // If the port text is not a number the result is false, but host keeps the
                    // parsed value and port is 0.
                    return int.TryParse(hostPort.Substring(index + 1), out port);
                }
            }

            host = null;
            port = 0;

            return false;
        }

        public static string Make(string host, int port)
        {
            if (string.IsNullOrEmpty(host) == false)
                return string.Format("{0}:{1}", host, port);

            return null;
        }

        public static string Make(IPEndPoint endPoint)
        {
            if (endPoint != null)
                return Make(endPoint.Address.ToString(), endPoint.Port);

            return null;
        }
    }
}
