/*
 * Reply with an error code that echoes the skill entity id, so the reply can be matched to its
 * request.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1022)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FireSkillRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public long SkillEntityId;
    }
}
