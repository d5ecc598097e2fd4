/*
 * Notification that a recharge finished, with the amount as a double in Quantity.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyRechargeCompleted)]
    [MessagePackObject()]
    public struct NotifyRechargeCompletedMsg
    {
        [Key(0)]
        public double Quantity;
    }
}
