/*
 * Request carrying only the name of a new family, as a string at key 0.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1299)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct CreateFamilyReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string Name;
    }
}
