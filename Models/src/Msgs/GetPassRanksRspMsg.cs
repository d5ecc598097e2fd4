/*
 * Reply with an error code, the Models.PassRankType, a List of Models.PassRank, the caller's own
 * rank and a ChangeTag at keys 0 to 4. The division, score and star rank replies share this
 * layout.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1252)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPassRanksRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.PassRankType Type;
        
        [MessagePack.KeyAttribute(2)]
        public System.Collections.Generic.List<Models.PassRank> Ranks;
        
        [MessagePack.KeyAttribute(3)]
        public Models.PassRank MyRank;
        
        [MessagePack.KeyAttribute(4)]
        public long ChangeTag;
    }
}
