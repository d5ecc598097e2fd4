/*
 * Reply with an error code, a Models.Player and a Models.Family, which are nested objects at keys
 * 1 and 2.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1030)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct EnterGameRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Player Player;
        
        [MessagePack.KeyAttribute(2)]
        public Models.Family Family;
    }
}
