/*
 * Notification that a fight starts, naming the map as a string in MapName.
 */
using Network;
using MessagePack;

namespace Models.Msgs
{
    /// <summary>
    /// 通知开始战斗
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_NotifyStartFight)]
    [MessagePackObject()]
    public struct NotifyStartFightMsg
    {
        [Key(0)]
        public string MapName;
    }
}
