/*
 * Request for score ranks of one Models.ScoreRankType, plus a long ChangeTag that the reply
 * echoes.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1108)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetScoreRanksReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.ScoreRankType Type;
        
        [MessagePack.KeyAttribute(1)]
        public long ChangeTag;
    }
}
