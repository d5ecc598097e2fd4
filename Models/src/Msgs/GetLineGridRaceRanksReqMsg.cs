/*
 * Request for race ranks that carries only a long ChangeTag, with no rank type.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1343)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetLineGridRaceRanksReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long ChangeTag;
    }
}
