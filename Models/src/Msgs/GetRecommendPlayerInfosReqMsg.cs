using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks for recommended players; answered by GetRecommendPlayerInfosRspMsg.
    /// </summary>
    [NetMessage(1181)]
    [MessagePackObject]
    public struct GetRecommendPlayerInfosReqMsg
    {
    }
}
