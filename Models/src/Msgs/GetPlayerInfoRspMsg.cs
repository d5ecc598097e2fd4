/*
 * Reply with an error code and one Models.PlayerInfo. The settle-detail interfaces expose the same
 * type.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    
    [Network.NetMessageAttribute(1066)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetPlayerInfoRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public Models.PlayerInfo PlayerInfo;
    }
}
