/*
 * Request to add a room, built from a scheme name, a map name and a Models.RoomOption.
 * AddRoomRspMsg returns the resulting Models.Room.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1078)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct AddRoomReqMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public string SchemeName;
        
        [MessagePack.KeyAttribute(1)]
        public string MapName;
        
        [MessagePack.KeyAttribute(2)]
        public Models.RoomOption Option;
    }
}
