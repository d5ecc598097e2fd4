/*
 * Holds the photo album of one user at a time, identified by UserId, and sends add, remove and
 * like requests to the server, reporting each reply through its own event. For the local player,
 * GetPhotos reuses MyPlayer.Photos without a network request and hands OnGetPhotos to
 * MessageLooper.Post instead of invoking it inline. For other users it clears Photos after sending
 * and fills it when a successful reply arrives. Like replies for the user currently held increase
 * the cached photo's LikeCount, while add and remove replies only raise events and leave Photos
 * unchanged. Start registers the four reply handlers and Stop removes them.
 */
using System;
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class PhotoManager : Singleton<PhotoManager>
    {
        public int UserId
        {
            get;
            private set;
        }

        /// <summary>
        /// Null before the first load and from a successful remote request until its successful
        /// reply; the handlers check for null before use.
        /// </summary>
        public IDictionary<long, Photo> Photos
        {
            get;
            private set;
        }

        public Action<PhotoManager, int> OnGetPhotos
        {
            get;
            set;
        }

        public Action<PhotoManager, int, long> OnAddPhoto
        {
            get;
            set;
        }

        public Action<PhotoManager, int, long> OnRemovePhoto
        {
            get;
            set;
        }

        public Action<PhotoManager, int, int, long> OnLikePhoto
        {
            get;
            set;
        }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<GetPhotosRspMsg>(HandleGetPhotosRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<AddPhotoRspMsg>(HandleAddPhotoRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RemovePhotoRspMsg>(HandleRemovePhotoRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<LikePhotoRspMsg>(HandleLikePhotoRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<GetPhotosRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<AddPhotoRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RemovePhotoRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<LikePhotoRspMsg>();
        }

        public int GetPhotos(int userId)
        {
            // Set before any send, even one that fails, because HandleLikePhotoRspMsg compares
            // reply targets against it.
            UserId = userId;
            // 自己的就不向服务器请求了
            if (userId == PlayerManager.MyUserId)
            {
                // Shares the player's own dictionary rather than a copy, so like increments made
                // by the handler change MyPlayer's photo entries directly.
                Photos = Singleton<PlayerManager>.Instance.MyPlayer.Photos;

                int errorCode = ErrorCode.Success;
                Singleton<MessageLooper>.Instance.Post(() => OnGetPhotos?.Invoke(this, errorCode)); 
                return errorCode;
            }

            GetPhotosReqMsg msg = new GetPhotosReqMsg();
            msg.UserId = userId;

            if (!Singleton<NetClientServiceManager>.Instance.Send<GetPhotosReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            // Cleared only after the send succeeds, so a NotConnected result keeps the album
            // previously shown.
            Photos = null;
            return ErrorCode.Success;
        }

        public int AddPhoto(string imageName, ImageState imageState)
        {
            AddPhotoReqMsg msg = new AddPhotoReqMsg();
            msg.ImageName = imageName;
            msg.ImageState = imageState;

            if (!Singleton<NetClientServiceManager>.Instance.Send<AddPhotoReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        public int RemovePhoto(long photoId)
        {
            RemovePhotoReqMsg msg = new RemovePhotoReqMsg();
            msg.PhotoId = photoId;

            if (!Singleton<NetClientServiceManager>.Instance.Send<RemovePhotoReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        public int LikePhoto(int targetId, long photoId)
        {
            LikePhotoReqMsg msg = new LikePhotoReqMsg();
            msg.TargetId = targetId;
            msg.PhotoId = photoId;

            if (!Singleton<NetClientServiceManager>.Instance.Send<LikePhotoReqMsg>(ref msg))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        private void HandleGetPhotosRspMsg(INetClientService service, NetPackage package)
        {
            GetPhotosRspMsg msg = package.GetMessage<GetPhotosRspMsg>();

            // On failure Photos stays null, because it was cleared when the request was sent.
            if (msg.ErrorCode == ErrorCode.Success)
            {
                Photos = msg.Photos;
            }

            OnGetPhotos?.Invoke(this, msg.ErrorCode);
        }

        /// <summary>
        /// The new photo is not inserted into Photos; a listener has to reload the album or add it
        /// itself.
        /// </summary>
        private void HandleAddPhotoRspMsg(INetClientService service, NetPackage package)
        {
            AddPhotoRspMsg msg = package.GetMessage<AddPhotoRspMsg>();
            OnAddPhoto?.Invoke(this, msg.ErrorCode, msg.PhotoId);
        }

        private void HandleRemovePhotoRspMsg(INetClientService service, NetPackage package)
        {
            RemovePhotoRspMsg msg = package.GetMessage<RemovePhotoRspMsg>();
            OnRemovePhoto?.Invoke(this, msg.ErrorCode, msg.PhotoId);
        }

        private void HandleLikePhotoRspMsg(INetClientService service, NetPackage package)
        {
            LikePhotoRspMsg msg = package.GetMessage<LikePhotoRspMsg>();

            // Example: with UserId 42, a successful reply for target 42 and photo 7 raises photo
            // 7's LikeCount by one; a reply for target 9 only raises the event.
            if (msg.ErrorCode == ErrorCode.Success && msg.TargetId == UserId)
            {
                if (Photos != null && Photos.TryGetValue(msg.PhotoId, out var photo))
                {
                    ++photo.LikeCount;
                }
            }

            OnLikePhoto?.Invoke(this, msg.ErrorCode, msg.TargetId, msg.PhotoId);
        }
    }
}
