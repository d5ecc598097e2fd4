/*
 * Reply with an error code and a List of Models.RecommendPlayerInfo, which is a different type
 * from the PlayerInfo used by GetPlayerInfoRspMsg.
 */
namespace Models.Msgs
{
    using Network;using MessagePack;using System.Numerics;
    using System.Collections.Generic;
    
    [Network.NetMessageAttribute(1182)]
    [MessagePack.MessagePackObjectAttribute(false)]
    public struct GetRecommendPlayerInfosRspMsg
    {
        
        [MessagePack.KeyAttribute(0)]
        public int ErrorCode;
        
        [MessagePack.KeyAttribute(1)]
        public System.Collections.Generic.List<Models.RecommendPlayerInfo> PlayerInfos;
    }
}
