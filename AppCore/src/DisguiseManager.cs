/*
 * Sends disguise-use and role-fashion change requests to the server and reports the replies
 * through callbacks. Start registers the two response handlers with NetClientServiceManager and
 * Stop removes them. Use and ModifyRoleFashion only report whether the request could be sent. The
 * server's real outcome arrives later with its own error code through OnUse or
 * OnModifyRoleFashion, together with the defines resolved from the names the reply carries.
 */
using System;
using Network;
using Common;
using Models;
using Models.Msgs;

namespace AppCore
{
    /// <summary>
    /// 伪装管理器
    /// </summary>
    public class DisguiseManager : Singleton<DisguiseManager>
    {
        /// <summary>
        /// 当使用伪装时的回调
        /// (伪装管理器, 错误码, 伪装定义)
        /// </summary>
        public Action<DisguiseManager, int, DisguiseDefine> OnUse { get; set; }
        /// <summary>
        /// 当修改角色时装时的回调
        /// (伪装管理器, 错误码, 角色定义, 时装定义)
        /// </summary>
        public Action<DisguiseManager, int, DisguiseDefine, DisguiseDefine> OnModifyRoleFashion { get; set; }

        /// <summary>
        /// 启动时的处理
        /// </summary>
        public void Start()
        {
            // Start must be called before any request, or its reply arrives with no handler and
            // neither callback fires.
            NetClientServiceManager.Instance.RegisterHandler<UseDisguiseRspMsg>(HandleUseDisguiseRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ModifyRoleFashionRspMsg>(HandleModifyRoleFashionRspMsg);
        }

        /// <summary>
        /// 停止时的处理
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<UseDisguiseRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ModifyRoleFashionRspMsg>();
        }

        /// <summary>
        /// 使用
        /// </summary>
        /// <returns>错误码</returns>
        public int Use(string defineName)
        {
            var req = new UseDisguiseReqMsg { DefineName = defineName };
            // A failed Send is reported as NotConnected; Success here means only that the request
            // went out, not that the server accepted it.
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        /// <summary>
        /// 修改角色时装
        /// </summary>
        /// <returns>错误码</returns>
        public int ModifyRoleFashion(string roleDefineName, string fashionDefineName)
        {
            var req = new ModifyRoleFashionReqMsg { RoleDefineName = roleDefineName, FashionDefineName = fashionDefineName };
            if (!NetClientServiceManager.Instance.Send(ref req))
            {
                return (int)ErrorCode.NotConnected;
            }
            return (int)ErrorCode.Success;
        }

        /// <summary>
        /// 处理使用伪装响应消息
        /// </summary>
        /// <param name="service">服务</param>
        /// <param name="package">数据包</param>
        private void HandleUseDisguiseRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<UseDisguiseRspMsg>();
            // The define is resolved from the name in the reply, not from the name that was sent,
            // and it is passed to OnUse even when the error code reports failure.
            var define = DefineManager.Instance.GetDefine<DisguiseDefine>(rsp.DefineName);
            OnUse?.Invoke(this, rsp.ErrorCode, define);
        }

        /// <summary>
        /// 处理修改角色时装响应消息
        /// </summary>
        /// <param name="service">服务</param>
        /// <param name="package">数据包</param>
        private void HandleModifyRoleFashionRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<ModifyRoleFashionRspMsg>();
            // Both names are resolved as DisguiseDefine, so role and fashion share one define
            // type.
            var roleDefine = DefineManager.Instance.GetDefine<DisguiseDefine>(rsp.RoleDefineName);
            var fashionDefine = DefineManager.Instance.GetDefine<DisguiseDefine>(rsp.FashionDefineName);
            // The callback is read once into the check and then invoked with the server's error
            // code and both resolved defines.
            if (OnModifyRoleFashion != null)
            {
                OnModifyRoleFashion(this, rsp.ErrorCode, roleDefine, fashionDefine);
            }
        }
    }
}
