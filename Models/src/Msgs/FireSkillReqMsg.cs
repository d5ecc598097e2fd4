/*
 * Request to fire one skill, named by its long entity id. No target is given.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1021)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FireSkillReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SkillEntityId;
    }
}
