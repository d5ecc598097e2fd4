/*
 * Reply holding an error code and the new Models.Player. EnterGameRspMsg returns the same type.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1036)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct CreatePlayerRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Player Player;
    }
}
