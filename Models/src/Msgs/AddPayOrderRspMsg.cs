/*
 * Reply returning an error code, the define name from the order and a raw result string. This
 * struct passes the string back without reading it.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1158)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddPayOrderRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public string DefineName;
        
        [MessagePack.KeyAttribute(2)]
        public string RawResult;
    }
}
