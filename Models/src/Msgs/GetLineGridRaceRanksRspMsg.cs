/*
 * Reply with an error code, a List of Models.LineGridRace and the ChangeTag. Unlike the other rank
 * replies, it has no type field and no own-rank field.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1344)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetLineGridRaceRanksRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<Models.LineGridRace> Ranks;
        
        [MessagePack.KeyAttribute(2)]
        public long ChangeTag;
    }
}
