/*
 * Request for pass ranks of one Models.PassRankType, plus a long ChangeTag that the reply returns.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1251)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPassRanksReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public Models.PassRankType Type;
        
        [MessagePack.KeyAttribute(1)]
        public long ChangeTag;
    }
}
