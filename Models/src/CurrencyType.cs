/*
 * Currency kinds with Undefined at zero, so an unset currency reads as Undefined.
 */
namespace Models
{
    public  enum CurrencyType
    {
        Undefined,
        Coin,
        Diamond,
        PassCoin,
        Money,
        ContestCoin
    }
}
