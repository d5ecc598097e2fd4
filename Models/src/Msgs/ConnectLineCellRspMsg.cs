/*
 * Reply with an error code that repeats the start and end cell ids, so it can be matched to its
 * request by that pair.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1019)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ConnectLineCellRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public long StartCellId;
        
        [MessagePack.KeyAttribute(2)]
        public long EndCellId;
    }
}
