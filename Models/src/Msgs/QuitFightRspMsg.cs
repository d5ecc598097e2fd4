/*
 * Reply to quitting a fight, with an error code and the map name.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_QuitFight)]
    [MessagePackObject()]
    public struct QuitFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string MapName;
    }
}
