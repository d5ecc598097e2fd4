/*
 * Request for division ranks of one Models.DivisionRankType. It sends a long ChangeTag, which the
 * reply also carries back.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1178)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetDivisionRanksReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.DivisionRankType Type;
        
        [MessagePack.KeyAttribute(1)]
        public long ChangeTag;
    }
}
