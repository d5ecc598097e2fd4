/*
 * Request to fire a skill entity at a player, named by an int user id instead of a cell id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1218)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FireSkillToPlayerReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SkillEntityId;
        
        [MessagePack.KeyAttribute(1)]
        public int TargetUserId;
    }
}
