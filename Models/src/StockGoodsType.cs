/*
 * Stock goods kinds; Undefined at zero, then Pass and Contest.
 */
namespace Models
{
    public enum StockGoodsType
    {
        Undefined,
        Pass,
        Contest
    }
}
