/*
 * Request carrying an array of long family ids, the same id type as JoinFamilyReqMsg's FamilyId.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1303)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct BatchJoinFamiliesReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long[] FamilyIds;
    }
}
