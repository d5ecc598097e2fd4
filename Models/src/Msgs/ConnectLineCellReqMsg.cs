/*
 * Request linking two cells by their long ids, start then end. ConnectLineCellRspMsg echoes both
 * ids along with an error code.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1018)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct ConnectLineCellReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public long StartCellId;
        
        [MessagePack.KeyAttribute(1)]
        public long EndCellId;
    }
}
