/*
 * Reply to starting a fight match, with an error code and a FightMatchRound value.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    /// <summary>
    /// 开始匹配响应
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_StartFightMatch)]
    [MessagePackObject()]
    public struct StartFightMatchRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public FightMatchRound Round;
    }
}
