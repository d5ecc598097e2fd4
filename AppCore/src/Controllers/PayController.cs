/*
 * Relays payment orders between the client and the server. Start registers handlers for the
 * add-order and confirm-order responses, and Stop removes them. AddPayOrder and ConfirmPayOrder
 * send requests tagged with the configured platform id and return only a send status. The outcomes
 * arrive later through OnAddPayOrder and OnConfirmPayOrder.
 */
using Common;
using Models;
using Network;
using Models.Msgs;
using System;

namespace AppCore.Controllers
{
    /// <summary>
    /// 支付控制
    /// </summary>
    public class PayController : Singleton<PayController>
    {
        /// <summary>
        /// 添加支付订单响应事件
        /// </summary>
        public Action<PayController, int, string, string> OnAddPayOrder { get; set; }

        /// <summary>
        /// 确认支付订单响应事件
        /// </summary>
        public Action<PayController, int> OnConfirmPayOrder { get; set; }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<AddPayOrderRspMsg>(HandleAddPayOrderRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<ConfirmPayOrderRspMsg>(HandleConfirmPayOrderRspMsg);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<AddPayOrderRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ConfirmPayOrderRspMsg>();
        }

        /// <summary>
        /// 添加支付订单
        /// </summary>
        /// <returns></returns>
        public int AddPayOrder(string defineName, string rawRequest)
        {
            // The platform id comes from LiveController's config; the define name and the raw
            // request string are forwarded as given.
            var msg = new AddPayOrderReqMsg()
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                DefineName = defineName,
                RawRequest = rawRequest
            };
            // ErrorCode.NotConnected means the order never reached the server; 0 means only that
            // it was sent.
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// 确认支付订单
        /// </summary>
        /// <param name="rawRequest"></param>
        /// <returns></returns>
        public int ConfirmPayOrder(string rawRequest)
        {
            var msg = new ConfirmPayOrderReqMsg()
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                RawRequest = rawRequest
            };
            // Same send-status contract as AddPayOrder; the confirmation result comes through
            // OnConfirmPayOrder.
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// 处理添加支付订单响应
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleAddPayOrderRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AddPayOrderRspMsg>();
            // The echoed define name and the raw result string go to subscribers together with the
            // error code.
            OnAddPayOrder?.Invoke(this, msg.ErrorCode, msg.DefineName, msg.RawResult);
        }

        private void HandleConfirmPayOrderRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<ConfirmPayOrderRspMsg>();
            // Only the error code is reported for a confirmation.
            OnConfirmPayOrder?.Invoke(this, msg.ErrorCode);
        }
    }
}
