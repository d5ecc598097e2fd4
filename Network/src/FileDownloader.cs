/*
 * Downloads a URL to a local file on a background task and reports progress and the outcome
 * through callbacks. Start resets the state, creates a fresh cancellation source and HttpClient,
 * then streams the response body to the file in 8 KB chunks. The task posts every change it makes
 * to TotalSize, DownloadedSize and IsDownloading to the MessageLooper singleton, together with the
 * matching callback. Observers therefore see these updates from the looper's queued actions rather
 * than from the download task. Stop cancels the token and disposes the client, so an interrupted
 * request or read throws into the task's catch. That catch deletes the partial file and reports
 * OnDownloadFail. Start refuses a new download while IsDownloading is true.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Common;
using HttpClientFactoryLite;

namespace Network
{
    public class FileDownloader : IDisposable
    {
        /// <summary>
        /// One factory is shared by all instances, and each Start asks it for a new client.
        /// </summary>
        private static readonly HttpClientFactory _httpClientFactory = new HttpClientFactory();
        /// <summary>
        /// Replaced on every Start. The task compares its captured copy with this field to tell
        /// whether a newer download has begun.
        /// </summary>
        private CancellationTokenSource _source;
        private HttpClient _httpClient;

        private const int MaxBufferSize = 8192;

        public string Url { get; private set; }
        public string Path { get; private set; }

        public bool IsDownloading { get; private set; }
        public long TotalSize { get; private set; }
        public long DownloadedSize { get; private set; }
        public int DownloadedPercent
        {
            get
            {
                // Without a Content-Length header TotalSize stays 0, so the percentage stays 0 for
                // the whole download. Example: 512 of 2048 bytes gives 25. The Min caps the value
                // at 100 if more bytes arrive than the header announced.
                if (TotalSize > 0)
                    return (int)Math.Min(Math.Round(DownloadedSize * 100d / TotalSize), 100);

                return 0;
            }
        }

        public Action<FileDownloader> OnStarted { get; set; }
        public Action<FileDownloader> OnDownloadSuccess { get; set; }
        public Action<FileDownloader> OnDownloadFail { get; set; }
        public Action<FileDownloader> OnDownloadProgress { get; set; }

        /// <summary>
        /// Returns false without side effects while a download is running. Otherwise it returns
        /// true at once, before any network activity, and the outcome arrives later through the
        /// callbacks.
        /// </summary>
        public bool Start(string url, string path)
        {
            if (IsDownloading == false)
            {
                IsDownloading = true;
                Url = url;
                Path = path;
                TotalSize = 0;
                DownloadedSize = 0;

                _source = new CancellationTokenSource();
                _httpClient = _httpClientFactory.CreateClient(string.Empty);
                // Captured so the task keeps using the token of this particular start even after a
                // later Start replaces _source.
                var source = _source;

                OnStarted?.Invoke(this);

                // The token passed to Task.Run only keeps an already cancelled task from starting;
                // inside the lambda the captured source is used.
                Task.Run(async () =>
                {
                    try
                    {
                        // ResponseHeadersRead lets the body be streamed instead of buffered in
                        // memory. A non-success status throws and goes to the catch like any other
                        // failure.
                        var response = await _httpClient.GetAsync(Url, HttpCompletionOption.ResponseHeadersRead, source.Token);
                        response.EnsureSuccessStatusCode();

                        long totalSize = 0;

                        if (response.Content.Headers.ContentLength != null)
                        {
                            totalSize = response.Content.Headers.ContentLength.Value;
                        }

                        Singleton<MessageLooper>.Instance.Post(() =>
                        {
                            TotalSize = totalSize;

                            OnDownloadProgress?.Invoke(this);
                        });

                        using (var netStream = await response.Content.ReadAsStreamAsync())
                        {
                            // FileMode.Create truncates an existing file, and FileShare.Read lets
                            // others read the file while it is being written.
                            using (var fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
                            {
                                var buffer = new byte[MaxBufferSize];
                                int length;

                                while ((length = await netStream.ReadAsync(buffer, 0, buffer.Length, source.Token)) != 0)
                                {
                                    await fileStream.WriteAsync(buffer, 0, length);

                                    // Copied into a local so each posted action adds the size of
                                    // its own chunk, not whatever length holds when the action
                                    // runs.
                                    int downloadedSize = length;
                                    Singleton<MessageLooper>.Instance.Post(() =>
                                    {
                                        DownloadedSize += downloadedSize;

                                        OnDownloadProgress?.Invoke(this);
                                    });
                                }
                            }
                        }

                        Singleton<MessageLooper>.Instance.Post(() =>
                        {
                            IsDownloading = false;

                            OnDownloadSuccess?.Invoke(this);
                        });
                    }
                    catch
                    {
                        // Runs on the download task, so the file is removed before OnDownloadFail
                        // is posted.
                        DeleteFile(path);
                        Singleton<MessageLooper>.Instance.Post(() =>
                        {
                            // If Start was called again before this action runs, _source belongs
                            // to the new download, whose IsDownloading must stay true.
                            if (_source == source)
                                IsDownloading = false;

                            OnDownloadFail?.Invoke(this);
                        });
                    }
                }, _source.Token).ContinueWith(task =>
                {
                    // Reached only when the task itself faults, not when it completes or is
                    // cancelled.
                    DeleteFile();
                    Singleton<MessageLooper>.Instance.Post(() =>
                    {
                        IsDownloading = false;

                        OnDownloadFail?.Invoke(this);
                    });
                }, TaskContinuationOptions.OnlyOnFaulted);

                return true;
            }

            return false;
        }

        public void Stop()
        {
            // Clears the state right away, so IsDownloading is false and Start can be called again
            // before the fail callback of the cancelled run arrives.
            if (IsDownloading == true)
            {
                IsDownloading = false;
                Url = null;
                Path = null;

                _source.Cancel();
                _httpClient.Dispose();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void DeleteFile()
        {
            DeleteFile(Path);
        }

        /// <summary>
        /// Failures to delete, such as a file that was never created, are ignored.
        /// </summary>
        private static void DeleteFile(string path)
        {
            try
            {
                System.IO.File.Delete(path);
            }
            catch
            {
                // ignored
            }
        }
    }
}
