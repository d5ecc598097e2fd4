/*
 * Notification of quitting a fight, carrying only the map name as a string.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyQuitFight)]
    [MessagePackObject()]
    public struct NotifyQuitFightMsg
    {
        [Key(0)]
        public string MapName;
    }
}
