/*
 * Request to refresh the stock goods of one StockGoodsType. The reply carries an error code and
 * repeats the type, so it can be tied to its request.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.C2G_RefreshStockGoodses)]
    [MessagePackObject()]
    public struct RefreshStockGoodsesReqMsg
    {
        [Key(0)]
        public StockGoodsType Type;
    }

    [NetMessage((ushort)MessageNumber.G2C_RefreshStockGoodses)]
    [MessagePackObject()]
    public struct RefreshStockGoodsesRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public StockGoodsType Type;
    }
}
