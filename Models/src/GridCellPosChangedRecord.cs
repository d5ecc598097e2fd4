/*
 * MessagePack record of cell position changes for a union, holding one exchange and also a list of
 * exchanges.
 */
using System.Collections.Generic;
using MessagePack;
using Models.Msgs;

namespace Models
{
    [MessagePackObject(false)]
    public struct GridCellPosChangedRecord
    {
        [Key(0)] public int Union;
        [Key(1)] public LineCellPositionExchangeInfo ExchangeInfo;
        [Key(2)] public List<LineCellPositionExchangeInfo> ExchangesInfo;
    }
}
