/*
 * Reply to returning to a fight, with an error code and the map name.
 */
using Network;
using MessagePack;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_ReturnFight)]
    [MessagePackObject()]
    public struct ReturnFightRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public string MapName;
    }
}
