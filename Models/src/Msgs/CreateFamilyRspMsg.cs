/*
 * Reply with an error code and the created Models.Family. EnterGameRspMsg carries the same type.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1300)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct CreateFamilyRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.Family Family;
    }
}
