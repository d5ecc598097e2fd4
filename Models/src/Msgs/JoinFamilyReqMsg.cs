/*
 * Request to join one family, named by a long id.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1301)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct JoinFamilyReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long FamilyId;
    }
}
