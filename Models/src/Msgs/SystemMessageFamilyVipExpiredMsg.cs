using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// System message that the family VIP has expired.
    /// </summary>
    [NetMessage(ProtocolCode.SystemMessageFamilyVipExpired)]
    [MessagePackObject]
    public struct SystemMessageFamilyVipExpiredMsg
    {
    }
}
