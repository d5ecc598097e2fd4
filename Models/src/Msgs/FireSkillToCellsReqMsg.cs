/*
 * Request to fire a skill at many cells. The cells come as a List of Models.EntityIdPair, rather
 * than the single long cell id used by FireSkillToCellReqMsg.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1220)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FireSkillToCellsReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SkillEntityId;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<Models.EntityIdPair> CellsId;
    }
}
