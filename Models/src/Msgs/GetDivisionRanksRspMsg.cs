/*
 * Reply with an error code, the rank type, a List of Models.DivisionRank, the caller's own rank
 * and a ChangeTag at keys 0 to 4. The score, star and pass rank replies have the same layout.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1179)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetDivisionRanksRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.DivisionRankType Type;
        
        [MessagePack.KeyAttribute(2)]
        public System.Collections.Generic.List<Models.DivisionRank> Ranks;
        
        [MessagePack.KeyAttribute(3)]
        public Models.DivisionRank MyRank;
        
        [MessagePack.KeyAttribute(4)]
        public long ChangeTag;
    }
}
