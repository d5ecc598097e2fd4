/*
 * Serves images by name from a local cache folder, downloads missing ones one at a time, and
 * uploads new images. GetImage reads the cached file and, when it is absent, appends the name to a
 * queue. The head of that queue is the only active download, and the downloader's success, fail
 * and progress callbacks report on that head, remove it and start the next one. UploadImage posts
 * a JSON body named by the image's MD5 and, on success, writes the bytes into the same cache so
 * later GetImage calls find them. Start must run first, since it creates the folder and the
 * downloader.
 */
using AppCore.Controllers;
using Common;
using Models;
using Network;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Convert = System.Convert;

namespace AppCore.Controllers
{
    /// <summary>
    /// 图片控制
    /// </summary>
    public class ImageController : Singleton<ImageController>
    {
        /// <summary>
        /// Cache folder under Unity's persistent data path, set by Start; every image, small image
        /// and temp path is built from it.
        /// </summary>
        private string _imagesRoot;
        private FileDownloader _downloader;
        /// <summary>
        /// Token source for the one upload allowed at a time, cancelled by StopUploadImage.
        /// </summary>
        private CancellationTokenSource _uploadSource;

        /// <summary>
        /// 获取图片成功事件
        /// </summary>
        public Action<ImageController, string, byte[]> OnGetImageSuccess { get; set; }
        /// <summary>
        /// 获取图片失败事件
        /// </summary>
        public Action<ImageController, string> OnGetImageFail { get; set; }
        /// <summary>
        /// 开始下载图片事件
        /// </summary>
        public Action<ImageController, string> OnStartDownloadImage { get; set; }
        /// <summary>
        /// 下载图片成功事件
        /// </summary>
        public Action<ImageController, string> OnDownloadImageSuccess { get; set; }
        /// <summary>
        /// 下载图片失败事件
        /// </summary>
        public Action<ImageController, string> OnDownloadImageFail { get; set; }
        /// <summary>
        /// 下载图片进度事件
        /// </summary>
        public Action<ImageController, string, int> OnDownloadImageProgress { get; set; }

        /// <summary>
        /// 上传图片成功事件
        /// </summary>
        public Action<ImageController, string, ImageState> OnUploadImageSuccess { get; set; }
        /// <summary>
        /// 上传图片失败事件
        /// </summary>
        public Action<ImageController, string, int> OnUploadImageFail { get; set; }

        /// <summary>
        /// 是否上传中
        /// </summary>
        public bool IsUploading { get; private set; }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            _imagesRoot = Path.Combine(UnityEngine.Application.persistentDataPath, "Images");
            if (!Directory.Exists(_imagesRoot))
                Directory.CreateDirectory(_imagesRoot);

            // The downloader's events drive the queue: every completion or failure moves on to the
            // next queued name.
            _downloader = new FileDownloader();
            _downloader.OnDownloadSuccess += DownloadSuccess;
            _downloader.OnDownloadFail += DownloadFail;
            _downloader.OnDownloadProgress += DownloadProgress;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Stop()
        {
            // There is nothing to release if Start never ran or Stop already ran. Only in that
            // case is the queue left alone; otherwise pending names are dropped without raising
            // fail events.
            if(_downloader != null)
            {
                _downloader.OnDownloadSuccess -= DownloadSuccess;
                _downloader.OnDownloadFail -= DownloadFail;
                _downloader.OnDownloadProgress -= DownloadProgress;
                _downloader.Dispose();
                _downloader = null;
                _downloadQueue.Clear();
            }
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="name"></param>
        public void GetImage(string name)
        {
            // Null or empty names are ignored and raise no event.
            if (string.IsNullOrEmpty(name))
                return;
            var data = GetImageFromFile(name);
            // A cached file is reported at once; otherwise the result comes later through
            // OnGetImageSuccess or OnGetImageFail once the download ends.
            if (data == null)
                AddDownloadQueue(name);
            else
                OnGetImageSuccess?.Invoke(this, name, data);
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="smallImage"></param>
        public void UploadImage(byte[] image, byte[] smallImage, bool needReview)
        {
            // A call made while an upload is in progress fails with code 7 and a null name, and
            // the running upload is left untouched.
            if (IsUploading)
            {
                OnUploadImageFail?.Invoke(this, null, 7);
                return;
            }

            IsUploading = true;
            // The name is the lower-case MD5 of the full image bytes, so the same bytes always
            // give the same name and cache file. Both images travel as base64 strings inside the
            // JSON body.
            var request = new UploadRequest()
            {
                Name = Hash.Md5(image, CaseOption.Lower),
                Image = Convert.ToBase64String(image),
                SmallImage = smallImage == null ? null : Convert.ToBase64String(smallImage),
                NeedReview = needReview
            };
            // The body goes to the configured upload URL with the auth token in a Token header.
            var param = new WebRequest()
            {
                Url = LiveController.Instance.ClientConfig.UploadImageUrl,
                RequestData = JsonConvert.SerializeObject(request),
                ContentType = "application/json",
                Headers = new Dictionary<string, string>()
                {
                    ["Token"] = AuthController.Instance.Token
                }
            };

            _uploadSource = new CancellationTokenSource();
            try
            {
                WebClient.Post(param, (bool success, string responseData) =>
                {
                    // A transport failure is reported as code 9; a server reply with a non-zero
                    // error code passes that code through.
                    if(success)
                    {
                        var result = JsonConvert.DeserializeObject<UploadResult>(responseData);
                        if(result.ErrorCode == 0)
                        {
                            // Writing the bytes under the hashed name lets GetImage serve this
                            // image from disk without downloading it; the small image is stored as
                            // name-small.
                            File.WriteAllBytes(GetImagePath(request.Name), image);
                            if (smallImage != null)
                                File.WriteAllBytes(GetSmallImagePath(request.Name), smallImage);
                            IsUploading = false;
                            OnUploadImageSuccess?.Invoke(this, request.Name, result.State);
                        }
                        else
                        {
                            IsUploading = false;
                            OnUploadImageFail?.Invoke(this, request.Name, result.ErrorCode);
                        }
                    }
                    else
                    {
                        IsUploading = false;
                        OnUploadImageFail?.Invoke(this, request.Name, 9);
                    }
                }, _uploadSource.Token);
            }
            catch
            {
                // Covers an exception thrown out of the Post call itself, reported as code 2.
                IsUploading = false;
                OnUploadImageFail?.Invoke(this, request.Name, 2);
            }
        }

        /// <summary>
        /// 停止上传
        /// </summary>
        public void StopUploadImage()
        {
            if(IsUploading)
            {
                // Clearing the flag first lets a new upload start right away; the source is
                // dropped after it is cancelled.
                IsUploading = false;
                _uploadSource.Cancel();
                _uploadSource = null;
            }
        }

        /// <summary>
        /// 图片是否在下载队列
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool InDownloadQueue(string name)
        {
            return _downloadQueue.Exists(n => n == name);
        }

        /// <summary>
        /// 获取图片下载百分比
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetImageDownloadedPercent(string name)
        {
            // Only the queue head is being downloaded, so every other name, queued or not, reports
            // 0 percent.
            if (_downloadQueue.Count > 0 && _downloadQueue.First() == name)
                return _downloader.DownloadedPercent;
            else
                return 0;
        }

        /// <summary>
        /// 获取小图名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetSmallImageName(string name)
        {
            // For example, abc gives abc-small, stored next to the full image.
            return $"{name}-small";
        }

        private string GetImagePath(string name)
        {
            return Path.Combine(_imagesRoot, name);
        }

        private string GetSmallImagePath(string name)
        {
            return Path.Combine(_imagesRoot, GetSmallImageName(name));
        }

        private string GetTempImagePath(string name)
        {
            // ChangeExtension turns abc into abc.tmp, so a partial download never sits under the
            // final name that GetImageFromFile reads.
            return Path.Combine(_imagesRoot, Path.ChangeExtension(name, "tmp"));
        }

        private bool ExistsImageFile(string name)
        {
            return File.Exists(GetImagePath(name));
        }

        private byte[] GetImageFromFile(string name)
        {
            var path = GetImagePath(name);
            try
            {
                // Only a missing file maps to null; other IO errors, such as a missing folder,
                // propagate to the caller.
                return File.ReadAllBytes(path);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }

        private void AddDownloadQueue(string name)
        {
            // Duplicate names are ignored, so one download serves every request for the same
            // image.
            if (!_downloadQueue.Exists(n => n == name))
            {
                _downloadQueue.Add(name);
                // A download starts only when the queue was empty; otherwise one is already
                // running and its completion handler starts the next.
                if (_downloadQueue.Count == 1)
                    StartDownload();
            }
        }

        private void StartDownload()
        {
            if(_downloadQueue.Count > 0)
            {
                var name = _downloadQueue.First();
                var tempPath = GetTempImagePath(name);
                var url = $"{LiveController.Instance.ClientConfig.ImageUrl}/{name}";
                // OnStartDownloadImage is raised only when the downloader accepts the start.
                if(_downloader.Start(url, tempPath))
                    OnStartDownloadImage?.Invoke(this, name);
            }
        }

        private void DownloadSuccess(FileDownloader sender)
        {
            try
            {
                if (_downloadQueue.Count > 0)
                {
                    var name = _downloadQueue.First();
                    // The head is removed before the file move, and the finally block starts the
                    // next download even if the move or a handler throws.
                    _downloadQueue.RemoveAt(0);
                    // Dropping the extension turns the temp path .../abc.tmp into .../abc, the
                    // path GetImageFromFile reads just below.
                    var path = Path.ChangeExtension(_downloader.Path, null);
                    File.Move(_downloader.Path, path);
                    OnDownloadImageSuccess?.Invoke(this, name);

                    // The file is read back from disk, so the success event carries the stored
                    // bytes.
                    var data = GetImageFromFile(name);
                    if (data == null)
                        OnGetImageFail?.Invoke(this, name);
                    else
                        OnGetImageSuccess?.Invoke(this, name, data);
                }
            }
            finally
            {
                StartDownload();
            }
        }

        private void DownloadFail(FileDownloader sender)
        {
            try
            {
                if (_downloadQueue.Count > 0)
                {
                    var name = _downloadQueue.First();
                    // Both the download-level and the get-level failure events fire before the
                    // head is removed.
                    OnDownloadImageFail?.Invoke(this, name);
                    OnGetImageFail?.Invoke(this, name);
                    _downloadQueue.RemoveAt(0);
                }
            }
            finally
            {
                StartDownload();
            }
        }

        private void DownloadProgress(FileDownloader sender)
        {
            // Progress is reported for the queue head, the only active download.
            if (_downloadQueue.Count > 0)
            {
                var name = _downloadQueue.First();
                OnDownloadImageProgress?.Invoke(this, name, _downloader.DownloadedPercent);
            }
        }

        /// <summary>
        /// Names waiting for download in request order; index 0 is the one currently being fetched.
        /// </summary>
        private readonly List<string> _downloadQueue = new List<string>();

        /// <summary>
        /// Shape of the JSON upload body.
        /// </summary>
        private class UploadRequest
        {
            public string Name { get; set; }
            public string Image { get; set; }
            public string SmallImage { get; set; }
            public bool NeedReview { get; set; }
        }

        public class BaseResult
        {
            public int ErrorCode { get; set; }
        }

        /// <summary>
        /// Server reply to an upload; State is passed to OnUploadImageSuccess when ErrorCode is 0.
        /// </summary>
        public class UploadResult : BaseResult
        {
            public ImageState State { get; set; }
        }
    }
}
