/*
 * Sends shop requests to the server and turns the responses into callbacks. BuyGoods and
 * RefreshStockGoodses only send; their outcome arrives in the matching handler registered by
 * Start, which raises OnBuyGoods or OnRefreshStockGoodses with the server's error code.
 * NotifyBuyMoneyGoodsMsg has no request here and is handled whenever the server pushes it. Stop
 * removes all three handlers by message type.
 */
using System;
using Common;
using Models;
using Models.Msgs;
using Network;

namespace AppCore
{
    public class ShopManager : Singleton<ShopManager>
    {
        public Action<ShopManager, int, GoodsDefine> OnBuyGoods { get; set; }
        public Action<ShopManager, int, StockGoodsType> OnRefreshStockGoodses { get; set; }
        public Action<ShopManager, int, GoodsDefine> OnNotifyBuyMoneyGoods { get; set; }

        public void Start()
        {
            NetClientServiceManager.Instance.RegisterHandler<BuyGoodsRspMsg>(HandleBuyGoodsRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<RefreshStockGoodsesRspMsg>(HandleRefreshStockGoodsesRspMsg);
            NetClientServiceManager.Instance.RegisterHandler<NotifyBuyMoneyGoodsMsg>(HandleNotifyBuyMoneyGoodsMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<BuyGoodsRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<RefreshStockGoodsesRspMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<NotifyBuyMoneyGoodsMsg>();
        }

        /// <summary>
        /// Returns NotConnected only when Send fails; Success means the request went out, and the
        /// purchase result comes later through OnBuyGoods.
        /// </summary>
        public int BuyGoods(string defineName)
        {
            var msg = new BuyGoodsReqMsg
            {
                DefineName = defineName,
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        /// <summary>
        /// Same pattern: the refresh outcome and the stock type it applies to arrive through
        /// OnRefreshStockGoodses.
        /// </summary>
        public int RefreshStockGoodses(StockGoodsType type)
        {
            var msg = new RefreshStockGoodsesReqMsg
            {
                Type = type,
            };

            if (!NetClientServiceManager.Instance.Send(ref msg))
                return ErrorCode.NotConnected;
            return ErrorCode.Success;
        }

        private void HandleBuyGoodsRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<BuyGoodsRspMsg>();
            // The response carries only the define name, so the GoodsDefine is looked up from
            // DefineManager before being passed to listeners with the error code, whatever that
            // code is.
            var define = DefineManager.Instance.GetDefine<GoodsDefine>(msg.DefineName);
            OnBuyGoods?.Invoke(this, msg.ErrorCode, define);
        }

        private void HandleRefreshStockGoodsesRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RefreshStockGoodsesRspMsg>();
            OnRefreshStockGoodses?.Invoke(this, msg.ErrorCode, msg.Type);
        }

        private void HandleNotifyBuyMoneyGoodsMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyBuyMoneyGoodsMsg>();
            // Looked up the same way as purchase responses, so both callbacks hand listeners a
            // GoodsDefine rather than a raw name.
            var define = DefineManager.Instance.GetDefine<GoodsDefine>(msg.DefineName);
            OnNotifyBuyMoneyGoods?.Invoke(this, msg.ErrorCode, define);
        }
    }
}
