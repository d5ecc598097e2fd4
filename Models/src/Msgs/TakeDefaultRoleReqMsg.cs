using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to take the default role; answered by TakeDefaultRoleRspMsg.
    /// </summary>
    [NetMessage(ProtocolCode.TakeDefaultRoleReq)]
    [MessagePackObject]
    public struct TakeDefaultRoleReqMsg
    {
    }
}
