/*
 * Static entry point that forwards player currency lookups and sufficiency checks unchanged to
 * PlayerCurrencyHelperImpl.
 */
using Models;

namespace AppCore
{
    public static class PlayerCurrencyHelper
    {
        public static int GetCurrency(Player player, CurrencyType type)
        {
            return PlayerCurrencyHelperImpl.GetCurrency(player, type);
        }

        public static int CheckCurrencyEnough(Player player, CurrencyType type, int value)
        {
            return PlayerCurrencyHelperImpl.CheckCurrencyEnough(player, type, value);
        }
    }
}
