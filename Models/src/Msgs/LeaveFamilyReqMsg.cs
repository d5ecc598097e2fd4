using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Asks to leave the player's family; answered by LeaveFamilyRspMsg.
    /// </summary>
    [NetMessage(1305)]
    [MessagePackObject]
    public struct LeaveFamilyReqMsg
    {
    }
}
