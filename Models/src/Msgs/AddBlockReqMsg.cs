/*
 * Request that carries one block id at key 0. AddBlockRspMsg answers it with a full Models.Block.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1173)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddBlockReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int BlockId;
    }
}
