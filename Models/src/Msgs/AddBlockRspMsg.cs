/*
 * Reply holding an error code and the resulting Models.Block, which is serialized as nested
 * MessagePack data at key 1.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1174)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddBlockRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Block Block;
    }
}
