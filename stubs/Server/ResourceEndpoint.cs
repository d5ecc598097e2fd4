// Stand-in for the game's servers: the resource endpoint 005 ResourceLoader reads ({ResourceUrl}/{BuildTarget}/manifest.json and the bundles).
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Server
{
    public partial class GameServerHost
    {
        private const string ResourcePath = "/res";
        private ResourceBundles _resources;
        private int _failResourceRequests;
        private int _bundleDownloads;
        private int _manifestDownloads;

        /// <summary>
        /// The ResourceUrl the live config answers; any BuildTarget below it is served the same bundles.
        /// </summary>
        public string ResourceUrl => BaseUrl.TrimEnd('/') + ResourcePath;

        /// <summary>
        /// The bundles being served (built at Start).
        /// </summary>
        public ResourceBundles Resources => Volatile.Read(ref _resources);

        /// <summary>
        /// Test hook: the next this-many requests to the resource endpoint (manifest or bundle) answer 500.
        /// </summary>
        public int FailResourceRequests
        {
            get => Volatile.Read(ref _failResourceRequests);
            set => Interlocked.Exchange(ref _failResourceRequests, value);
        }

        /// <summary>
        /// Test hook: how many bundles were served (200 answers), and how many manifests.
        /// </summary>
        public int BundleDownloads => Volatile.Read(ref _bundleDownloads);
        public int ManifestDownloads => Volatile.Read(ref _manifestDownloads);

        /// <summary>
        /// Zips the resource folder again (for a test that changed a file there).
        /// </summary>
        public void RebuildResources()
        {
            Volatile.Write(ref _resources, ResourceBundles.Build(ResourceBundles.FindFolder(_settings.ResourceDir)));
        }

        /// <summary>
        /// Answers /res/{BuildTarget}/manifest.json and /res/{BuildTarget}/{bundle}; false when the path is not below /res/.
        /// </summary>
        private bool ServeResource(HttpListenerContext context, string path)
        {
            if (!path.StartsWith(ResourcePath + "/", StringComparison.Ordinal))
                return false;

            var response = context.Response;
            try
            {
                if (TakeResourceFailure())
                {
                    response.StatusCode = 500;
                    return true;
                }

                var parts = path.Substring(ResourcePath.Length + 1).Split('/');
                var resources = Resources;
                byte[] body = null;
                string contentType = "application/octet-stream";
                if (parts.Length == 2 && parts[0].Length > 0 && resources != null)
                {
                    var name = Uri.UnescapeDataString(parts[1]);
                    if (name == "manifest.json")
                    {
                        body = Encoding.UTF8.GetBytes(resources.ManifestJson);
                        contentType = "application/json";
                        Interlocked.Increment(ref _manifestDownloads);
                    }
                    else if (resources.Find(name) is ResourceBundle bundle)
                    {
                        body = bundle.Bytes;
                        Interlocked.Increment(ref _bundleDownloads);
                    }
                }

                if (body == null)
                {
                    response.StatusCode = 404;
                    return true;
                }
                response.StatusCode = 200;
                response.ContentType = contentType;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                return true;
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                    // The client went away.
                }
            }
        }

        private bool TakeResourceFailure()
        {
            while (true)
            {
                var left = Volatile.Read(ref _failResourceRequests);
                if (left <= 0)
                    return false;
                if (Interlocked.CompareExchange(ref _failResourceRequests, left - 1, left) == left)
                    return true;
            }
        }
    }
}
