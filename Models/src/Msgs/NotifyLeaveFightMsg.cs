/*
 * Notification numbered G2C_NotifyLeaveFight that carries only the affected user's id at key 0.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyLeaveFight)]
    [MessagePackObject()]
    public struct NotifyLeaveFightMsg
    {
        [Key(0)]
        public int UserId;
    }
}
