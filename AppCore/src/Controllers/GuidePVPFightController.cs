/*
 * Extends the traditional PVP fight controller with a request to skip the tutorial fight. DoStart
 * and DoStop add and remove the skip-response handler around the base setup. SkipGuideFight sends
 * the request, and its outcome arrives later through OnSkipGuideFight with the server's error
 * code.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;

namespace AppCore.Controllers
{
    /// <summary>
    /// 新手引导战斗控制器
    /// </summary>
    public class GuidePVPFightController : TraditionalPVPFightController
    {
        /// <summary>
        /// 跳过新手引导战斗响应
        /// </summary>
        public event Action<GuidePVPFightController, int> OnSkipGuideFight;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="map"></param>
        public GuidePVPFightController(Map map)
            : base(map)
        {

        }

        protected override void DoStart()
        {
            // The base start runs first, so the inherited handlers are in place before the skip
            // handler is added.
            base.DoStart();
            NetClientServiceManager.Instance.RegisterHandler<SkipGuideFightRspMsg>(HandleSkipGuideFightRspMsg);
        }

        protected override void DoStop()
        {
            // Teardown mirrors DoStart: the skip handler is removed before the base controller
            // stops.
            NetClientServiceManager.Instance.UnregisterHandler<SkipGuideFightRspMsg>();
            base.DoStop();
        }

        /// <summary>
        /// 跳过新手引导战斗
        /// </summary>
        /// <returns></returns>
        public int SkipGuideFight()
        {
            var msg = new SkipGuideFightReqMsg();
            // Returns ErrorCode.NotConnected if the empty request could not be sent, otherwise 0
            // without waiting for the reply.
            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return 0;
        }

        /// <summary>
        /// 处理跳过新手引导战斗响应
        /// </summary>
        /// <param name="service"></param>
        /// <param name="package"></param>
        private void HandleSkipGuideFightRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<SkipGuideFightRspMsg>();
            // Only the error code is passed on, together with this controller instance.
            OnSkipGuideFight?.Invoke(this, msg.ErrorCode);
        }
    }
}
