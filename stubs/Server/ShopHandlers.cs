// Stand-in for the game's servers: the shop and payment handlers (buy goods, refresh the stock goods, pay orders, VIP delivered) and the test hooks that grant currency and confirm a payment.
using System;
using System.Linq;
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class GameServerHost
    {
        private void RegisterShopHandlers()
        {
            On<BuyGoodsReqMsg>(HandleBuyGoods);
            On<RefreshStockGoodsesReqMsg>(HandleRefreshStockGoodses);
            On<AddPayOrderReqMsg>(HandleAddPayOrder);
            On<ConfirmPayOrderReqMsg>(HandleConfirmPayOrder);
        }

        /// <summary>
        /// Test hook, as a server event would: adds coins and diamonds to a player (negative takes them) and syncs them.
        /// </summary>
        public void GrantCurrency(int userId, int coin, int diamond)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                player.Coin += coin;
                player.Diamond += diamond;
                SyncPlayer(player, nameof(Player.Coin), player.Coin);
                SyncPlayer(player, nameof(Player.Diamond), player.Diamond);
            }
        }

        /// <summary>
        /// Test hook, as the server's day reset would (a VIP about to run out, a family VIP gone): gives the player a
        /// hint of that type, once.
        /// </summary>
        public void AddHint(int userId, HintType type)
        {
            lock (_lock)
            {
                var player = _state.FindPlayer(userId);
                if (player.Hints.ContainsKey((int)type))
                    return;
                var hint = new Hint { SyncId = _state.NewSyncId(), UserId = userId, Type = type };
                player.Hints.Add((int)type, hint);
                SendTo(userId, new ClientSyncIntKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.Hints), Key = (int)type, ObjectBytes = MessagePackSerializer.Serialize(hint) });
            }
        }

        /// <summary>
        /// Test hook, the payment provider's callback: marks an unpaid order paid, delivers its goods and tells the
        /// buyer (NotifyBuyMoneyGoodsMsg). Nothing else in the server or the client confirms an order. False when
        /// there is no such unpaid order.
        /// </summary>
        public bool ConfirmPayment(string orderId)
        {
            lock (_lock)
            {
                if (orderId == null || !_shop.Orders.TryGetValue(orderId, out var order) || order.Paid)
                    return false;
                order.Paid = true;
                var player = _state.FindPlayer(order.UserId);
                var goods = Goods(order.DefineName);
                player.MonthlyAccCharge += (int)goods["Price"] / 100;
                SyncPlayer(player, nameof(Player.MonthlyAccCharge), player.MonthlyAccCharge);
                Deliver(player, goods);
                SendTo(player.UserId, new NotifyBuyMoneyGoodsMsg { ErrorCode = 0, DefineName = order.DefineName });
                return true;
            }
        }

        private JObject Goods(string defineName) => defineName == null ? null : Config.Get("GoodsDefines.json")?[defineName] as JObject;

        private static CurrencyType CurrencyOf(JObject goods) => Enum.TryParse((string)goods["CurrencyType"], out CurrencyType type) ? type : CurrencyType.Undefined;

        /// <summary>
        /// Coin and diamond goods; a stock goods needs its stock and takes one of it. Money goods go through a pay order.
        /// </summary>
        private void HandleBuyGoods(Session session, BuyGoodsReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var goods = Goods(req.DefineName);
            var price = (int?)goods?["Price"] ?? 0;
            int code;
            StockGoods stock = null;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (goods == null || CurrencyOf(goods) == CurrencyType.Money)
                code = ShopErrorCode.GoodsNotForSale;
            else if (player.PassStockGoodses.TryGetValue(req.DefineName, out stock) && stock.Quantity <= 0)
                code = ShopErrorCode.SoldOut;
            else if ((code = PlayerCurrencyHelperImpl.CheckCurrencyEnough(player, CurrencyOf(goods), price)) == 0)
            {
                if (CurrencyOf(goods) == CurrencyType.Coin)
                {
                    player.Coin -= price;
                    SyncUpdate(session, player, nameof(Player.Coin), player.Coin);
                }
                else if (CurrencyOf(goods) == CurrencyType.Diamond)
                {
                    player.Diamond -= price;
                    SyncUpdate(session, player, nameof(Player.Diamond), player.Diamond);
                }
                else
                    code = ShopErrorCode.GoodsNotForSale;
                if (code == 0 && stock != null)
                {
                    stock.Quantity--;
                    SyncUpdate(session, stock, nameof(StockGoods.Quantity), stock.Quantity);
                    if (stock.Quantity == 0)
                    {
                        stock.SelloutTime = DateTime.UtcNow;
                        SyncUpdate(session, stock, nameof(StockGoods.SelloutTimestamp), stock.SelloutTimestamp);
                    }
                }
                if (code == 0)
                    Deliver(player, goods);
            }
            session.Send(new BuyGoodsRspMsg { ErrorCode = code, DefineName = req.DefineName });
        }

        /// <summary>
        /// A new pass stock: StockQuantity of each goods on the PVE page. A free refresh first, else
        /// Misc.RefreshStockGoodsesCosts diamonds.
        /// </summary>
        private void HandleRefreshStockGoodses(Session session, RefreshStockGoodsesReqMsg req)
        {
            var player = _state.FindPlayer(session.UserId);
            var cost = (int?)Config.Misc?["RefreshStockGoodsesCosts"]?[req.Type.ToString()] ?? 0;
            int code = 0;
            if (player == null)
                code = ServerErrorCode.NotInGame;
            else if (req.Type != StockGoodsType.Pass)
                code = ShopErrorCode.GoodsNotForSale;
            else if (player.PassStockGoodsesFreeRefreshTimes > 0)
            {
                player.PassStockGoodsesFreeRefreshTimes--;
                SyncUpdate(session, player, nameof(Player.PassStockGoodsesFreeRefreshTimes), player.PassStockGoodsesFreeRefreshTimes);
            }
            else if ((code = PlayerCurrencyHelperImpl.CheckCurrencyEnough(player, CurrencyType.Diamond, cost)) == 0)
            {
                player.Diamond -= cost;
                SyncUpdate(session, player, nameof(Player.Diamond), player.Diamond);
            }
            if (code == 0)
            {
                foreach (var old in player.PassStockGoodses.Values.ToList())
                {
                    player.PassStockGoodses.Remove(old.DefineName);
                    session.Send(new ClientSyncStrKeyDictionaryRemoveMsg { SyncId = player.SyncId, PropertyName = nameof(Player.PassStockGoodses), Key = old.DefineName, ItemSyncId = old.SyncId });
                }
                foreach (var goods in ((JObject)Config.Get("GoodsDefines.json")).Properties())
                {
                    if (!(goods.Value["Categories"] is JArray categories) || !categories.Any(c => (string)c == "togPVE"))
                        continue;
                    var stock = new StockGoods { SyncId = _state.NewSyncId(), UserId = player.UserId, DefineName = goods.Name, Quantity = (int?)goods.Value["StockQuantity"] ?? 1 };
                    player.PassStockGoodses.Add(goods.Name, stock);
                    session.Send(new ClientSyncStrKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.PassStockGoodses), Key = goods.Name, ObjectBytes = MessagePackSerializer.Serialize(stock) });
                }
            }
            session.Send(new RefreshStockGoodsesRspMsg { ErrorCode = code, Type = req.Type });
        }

        /// <summary>
        /// Creates an unpaid order for money goods and answers its id as the raw result. A real-named minor under
        /// anti-addiction (the live config's switch) keeps to the spending limits: none under 8, ¥50 an item and
        /// ¥200 a month under 16, ¥100 and ¥400 under 18.
        /// </summary>
        private void HandleAddPayOrder(Session session, AddPayOrderReqMsg req)
        {
            var account = _state.FindAccount(session.UserId);
            var player = _state.FindPlayer(session.UserId);
            var goods = Goods(req.DefineName);
            var rsp = new AddPayOrderRspMsg { DefineName = req.DefineName, RawResult = string.Empty };
            if (player == null)
                rsp.ErrorCode = ServerErrorCode.NotInGame;
            else if (goods == null || CurrencyOf(goods) != CurrencyType.Money)
                rsp.ErrorCode = ShopErrorCode.GoodsNotForSale;
            else if (IsLimitedMinor(account, false) && !WithinMinorLimits(AgeOf(account), (int)goods["Price"] / 100, player.MonthlyAccCharge))
                rsp.ErrorCode = ShopErrorCode.MinorChargeLimit;
            else
            {
                var order = _shop.AddOrder(player.UserId, req.PlatformId, req.DefineName);
                rsp.RawResult = order.OrderId;
            }
            session.Send(rsp);
        }

        private static bool WithinMinorLimits(int age, int yuan, int monthlyYuan)
        {
            if (age < 8)
                return false;
            var (perItem, perMonth) = age < 16 ? (50, 200) : (100, 400);
            return yuan <= perItem && monthlyYuan + yuan <= perMonth;
        }

        /// <summary>
        /// The client's confirmation of its order (the raw request is the order id): answered 0 only once the
        /// payment was confirmed (ConfirmPayment), else OrderNotPaid.
        /// </summary>
        private void HandleConfirmPayOrder(Session session, ConfirmPayOrderReqMsg req)
        {
            int code;
            if (req.RawRequest == null || !_shop.Orders.TryGetValue(req.RawRequest, out var order) || order.UserId != session.UserId)
                code = ShopErrorCode.OrderNotFound;
            else
                code = order.Paid ? 0 : ShopErrorCode.OrderNotPaid;
            session.Send(new ConfirmPayOrderRspMsg { ErrorCode = code });
        }

        /// <summary>
        /// Gives what the goods name (ItemName, Amount times): coins, diamonds, power, the player's or the family's VIP (Amount days) or props.
        /// </summary>
        private void Deliver(Player player, JObject goods)
        {
            var item = (string)goods["ItemName"];
            var amount = (int?)goods["Amount"] ?? 1;
            switch (item)
            {
                case "Coin":
                    player.Coin += amount;
                    SyncPlayer(player, nameof(Player.Coin), player.Coin);
                    return;
                case "Diamond":
                    player.Diamond += amount;
                    SyncPlayer(player, nameof(Player.Diamond), player.Diamond);
                    return;
                case "Power":
                    player.Power += amount;
                    SyncPlayer(player, nameof(Player.Power), player.Power);
                    return;
                case "PlayerVip":
                    OpenPlayerVip(player, amount);
                    return;
                case "FamilyVip":
                    OpenFamilyVip(player, amount);
                    return;
            }
            if (Config.Get("PropsDefines.json")?[item] == null)
                return;
            var record = player.GetPropsRecord(item);
            if (record != null)
            {
                record.Count += amount;
                SendTo(player.UserId, new ClientSyncUpdateMsg { SyncId = record.SyncId, PropertyName = nameof(PropsRecord.Count), Value = record.Count, Index = -1 });
                return;
            }
            record = new PropsRecord { SyncId = _state.NewSyncId(), UserId = player.UserId, Id = _state.NewSyncId(), DefineName = item, Count = amount };
            player.PropsRecords.Add(record.Id, record);
            SendTo(player.UserId, new ClientSyncLongKeyDictionaryAddMsg { SyncId = player.SyncId, PropertyName = nameof(Player.PropsRecords), Key = record.Id, ObjectBytes = MessagePackSerializer.Serialize(record) });
        }

        /// <summary>
        /// The player's VIP for days more (the VIP goods): valid from now or its current end, with the day's and
        /// the week's gifts to take.
        /// </summary>
        private void OpenPlayerVip(Player player, int days)
        {
            player.VipExpiredTimestamp = Math.Max(UnixTimestamp.Now, player.VipExpiredTimestamp) + days * 86400L;
            player.IsOnceOpenPlayerVip = player.HasVipDailyAward = player.HasVipWeeklyAward = true;
            SyncPlayer(player, nameof(Player.VipExpiredTimestamp), player.VipExpiredTimestamp);
            SyncPlayer(player, nameof(Player.IsOnceOpenPlayerVip), true);
            SyncPlayer(player, nameof(Player.HasVipDailyAward), true);
            SyncPlayer(player, nameof(Player.HasVipWeeklyAward), true);
        }

        private void SyncPlayer(Player player, string propertyName, object value)
        {
            SendTo(player.UserId, new ClientSyncUpdateMsg { SyncId = player.SyncId, PropertyName = propertyName, Value = value, Index = -1 });
        }
    }
}
