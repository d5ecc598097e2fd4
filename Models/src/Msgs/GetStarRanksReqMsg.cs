/*
 * Request for star ranks of one Models.StarRankType, plus a long ChangeTag that the reply echoes.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1253)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetStarRanksReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.StarRankType Type;
        
        [MessagePack.KeyAttribute(1)]
        public long ChangeTag;
    }
}
