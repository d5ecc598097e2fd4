/*
 * Request to fire a skill entity at one cell, both named by long ids. The plural form takes a list
 * instead.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1114)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct FireSkillToCellReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long SkillEntityId;
        
        [MessagePack.KeyAttribute(1)]
        public long CellId;
    }
}
