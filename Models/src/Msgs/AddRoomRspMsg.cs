/*
 * Reply holding an error code and the Models.Room created for the request, nested at MessagePack
 * key 1.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1079)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddRoomRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Room Room;
    }
}
