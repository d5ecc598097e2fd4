/*
 * Request pairing a platform id and a define name with a raw request string. This struct passes
 * that string through without reading it.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1157)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddPayOrderReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int PlatformId;
        
        [MessagePack.KeyAttribute(1)]
        public string DefineName;
        
        [MessagePack.KeyAttribute(2)]
        public string RawRequest;
    }
}
