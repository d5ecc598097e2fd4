/*
 * Notification carrying only a new remaining time for the current state; its unit is not fixed
 * here.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 通知当前状态时长改变
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyStateDurationChanged)]
    [MessagePackObject()]
    public struct NotifyStateDurationChangedMsg
    {
        [Key(0)]
        public long RemainingTime;
    }
}
