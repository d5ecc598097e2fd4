// Stand-in for the game's servers: the shop's state (pay orders) and its error codes.
using System.Collections.Generic;

namespace Server
{
    /// <summary>
    /// The shop's error codes (texts in Config/ErrorCode.json). A currency the player lacks is answered with the
    /// client's own codes (PlayerCurrencyHelperImpl: 6 diamonds, 19 coins).
    /// </summary>
    public static class ShopErrorCode
    {
        /// <summary>No such goods, or goods that this request cannot buy (money goods take a pay order).</summary>
        public const int GoodsNotForSale = 1201;
        public const int SoldOut = 1202;
        public const int OrderNotFound = 1203;
        /// <summary>The order exists but its payment was never confirmed.</summary>
        public const int OrderNotPaid = 1204;
        /// <summary>A minor's spending limit under anti-addiction.</summary>
        public const int MinorChargeLimit = 1205;
    }

    public class PayOrder
    {
        public string OrderId { get; set; }
        public int UserId { get; set; }
        public int PlatformId { get; set; }
        public string DefineName { get; set; }
        public bool Paid { get; set; }
    }

    /// <summary>
    /// Pay orders by id; read it inside WithState's lock.
    /// </summary>
    public class ShopState
    {
        private int _nextOrder = 1;

        public Dictionary<string, PayOrder> Orders { get; } = new Dictionary<string, PayOrder>();

        public PayOrder AddOrder(int userId, int platformId, string defineName)
        {
            var order = new PayOrder { OrderId = "order" + _nextOrder++, UserId = userId, PlatformId = platformId, DefineName = defineName };
            Orders.Add(order.OrderId, order);
            return order;
        }
    }

    public partial class GameServerHost
    {
        private readonly ShopState _shop = new ShopState();

        /// <summary>
        /// The pay orders; read it inside WithState.
        /// </summary>
        public ShopState Shop => _shop;
    }
}
