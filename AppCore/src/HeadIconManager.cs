/*
 * Asks the server to switch the player's head icon, either to a built-in icon chosen by define
 * name or to a photo chosen by id. Each server reply is reported through its own callback. Start
 * registers one handler per response type and Stop unregisters both. Each Use method returns as
 * soon as its request is sent, and the server's error code arrives later in the matching handler.
 */
using Common;
using Models.Msgs;
using System;
using Network;
using Models;

namespace AppCore
{
    /// <summary>
    /// 头像管理
    /// </summary>
    public class HeadIconManager : Singleton<HeadIconManager>
    {
        /// <summary>
        /// 使用内置头像通知
        /// </summary>
        public Action<HeadIconManager, int> OnUseBuiltinHeadIcon { get; set; }

        /// <summary>
        /// 使用头像通知
        /// </summary>
        public Action<HeadIconManager, int> OnUsePhotoHeadIcon { get; set; }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UseBuiltinHeadIconRspMsg>(HandleUseBuiltinHeadIconRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UsePhotoHeadIconRspMsg>(HandleUsePhotoHeadIconRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UseBuiltinHeadIconRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UsePhotoHeadIconRspMsg>();
        }

        /// <summary>
        /// 使用内置头像
        /// </summary>
        /// <returns>错误码</returns>
        public int UseBuiltinHeadIcon(string defineName)
        {
            var req = new UseBuiltinHeadIconReqMsg()
            {
                DefineName = defineName,
            };

            // NotConnected is returned only when Send fails; Success here is not the server's
            // answer, which OnUseBuiltinHeadIcon delivers later.
            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }
        /// <summary>
        /// 使用头像
        /// </summary>
        /// <returns>错误码</returns>
        public int UsePhotoHeadIcon(long photoId)
        {

            var req = new UsePhotoHeadIconReqMsg()
            {
                PhotoId = photoId,
            };

            // The photo id is sent as given with no local check, and the outcome arrives through
            // OnUsePhotoHeadIcon.
            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }


        /// <summary>
        /// 使用内置头像响应
        /// </summary>
        void HandleUseBuiltinHeadIconRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<UseBuiltinHeadIconRspMsg>();

            if (OnUseBuiltinHeadIcon != null)
            {
                // Only the error code is passed on, with no define name, so a caller that needs to
                // know which icon was applied must track it itself.
                OnUseBuiltinHeadIcon(this, rsp.ErrorCode);
            }
        }
        /// <summary>
        /// 使用头像响应
        /// </summary>
        void HandleUsePhotoHeadIconRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<UsePhotoHeadIconRspMsg>();

            if (OnUsePhotoHeadIcon != null)
            {
                // This callback likewise carries no photo id, only the server's error code.
                OnUsePhotoHeadIcon(this, rsp.ErrorCode);
            }
        }
    }
}
