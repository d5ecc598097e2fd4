using Common;

namespace Models
{
    /// <summary>
    /// Reads a player's balance of each currency. Coin and Diamond are fields of the player,
    /// PassCoin and ContestCoin are counts of props (GameConsts names them), and Money is paid
    /// through the platform, so the player holds none of it.
    /// </summary>
    public static class PlayerCurrencyHelperImpl
    {
        // The codes the server answers for a currency the player lacks; the card draw view offers
        // the shop for 5, 6 and 19, the contest view for 21.
        private const int PassCoinNotEnough = 5;
        private const int DiamondNotEnough = 6;
        private const int CoinNotEnough = 19;
        private const int ContestCoinNotEnough = 21;

        /// <summary>
        /// Returns 0 for Money and Undefined.
        /// </summary>
        public static int GetCurrency(Player player, CurrencyType type)
        {
            switch (type)
            {
                case CurrencyType.Coin:
                    return player.Coin;
                case CurrencyType.Diamond:
                    return player.Diamond;
                case CurrencyType.PassCoin:
                    return GetPropsCount(player, GameConsts.PassCoinPropsDefineName);
                case CurrencyType.ContestCoin:
                    return GetPropsCount(player, GameConsts.ContestCoinPropsDefineName);
            }

            return 0;
        }

        /// <summary>
        /// Returns ErrorCode.Success when the player holds at least value of the currency,
        /// otherwise the not-enough code of that currency. Money is always enough, because it is
        /// paid outside the game. Undefined holds nothing, so it is enough only for a value of 0 or
        /// less and otherwise gets the coin code.
        /// </summary>
        public static int CheckCurrencyEnough(Player player, CurrencyType type, int value)
        {
            if (type == CurrencyType.Money || GetCurrency(player, type) >= value)
            {
                return ErrorCode.Success;
            }

            switch (type)
            {
                case CurrencyType.Coin:
                    return CoinNotEnough;
                case CurrencyType.Diamond:
                    return DiamondNotEnough;
                case CurrencyType.PassCoin:
                    return PassCoinNotEnough;
                case CurrencyType.ContestCoin:
                    return ContestCoinNotEnough;
            }

            return CoinNotEnough;
        }

        private static int GetPropsCount(Player player, string defineName)
        {
            var record = player.GetPropsRecord(defineName);
            return record != null ? record.Count : 0;
        }
    }
}
