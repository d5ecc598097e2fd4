using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks for a new token; UpdateTokenRspMsg carries it.
    /// </summary>
    [NetMessage(ProtocolCode.UpdateTokenReq)]
    [MessagePackObject]
    public struct UpdateTokenReqMsg
    {
    }
}
