using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// Tells the server the player finished the guide; answered by FinishGuideRspMsg.
    /// </summary>
    [NetMessage(1363)]
    [MessagePackObject]
    public struct FinishGuideReqMsg
    {
    }
}
