/*
 * Sends head-frame use requests to the server and reports the result later through OnUse. Start
 * registers the response handler and Stop removes it, so responses are routed here only between
 * those calls. Use only sends the request and returns. The server's error code and the resolved
 * define arrive afterwards in the handler.
 */
using Common;
using Models.Msgs;
using Models;
using System;
using Network;


namespace AppCore
{
    /// <summary>
    /// 头像框管理
    /// </summary>
    public class HeadFrameManager : Singleton<HeadFrameManager>
    {
        /// <summary>
        /// 头像框使用通知
        /// </summary>
        public Action<HeadFrameManager, int, HeadFrameDefine> OnUse { get; set; }

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<UseHeadFrameRspMsg>(HandleUseHeadFrameRspMsg);
        }

        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<UseHeadFrameRspMsg>();
        }

        /// <summary>
        /// 头像框使用
        /// </summary>
        /// <returns>错误码</returns>
        public int Use(string defineName)
        {
            var req = new UseHeadFrameReqMsg()
            {
                DefineName = defineName,
            };

            // A Success return means only that the request was handed to the network layer; the
            // server's verdict comes through OnUse.
            if (!Singleton<NetClientServiceManager>.Instance.Send(req))
            {
                return ErrorCode.NotConnected;
            }

            return ErrorCode.Success;
        }

        /// <summary>
        /// 头像框使用响应
        /// </summary>
        void HandleUseHeadFrameRspMsg(INetClientService service, NetPackage package)
        {
            var rsp = package.GetMessage<UseHeadFrameRspMsg>();

            // The define is looked up from the name carried in the response, not from the argument
            // given to Use.
            var define = Singleton<DefineManager>.Instance.GetDefine<HeadFrameDefine>(rsp.DefineName); 
            if (OnUse != null)
            {
                OnUse(this, rsp.ErrorCode, define);
            }
        }

    }
}
