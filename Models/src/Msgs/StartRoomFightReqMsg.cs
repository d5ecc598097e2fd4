using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to start the fight of the current room; answered by StartRoomFightRspMsg.
    /// </summary>
    [NetMessage(ProtocolCode.StartRoomFightReq)]
    [MessagePackObject]
    public struct StartRoomFightReqMsg
    {
    }
}
