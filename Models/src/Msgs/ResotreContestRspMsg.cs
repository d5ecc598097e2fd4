/*
 * Reply that restores a contest view: the Contest, the remaining ready time, the round number, the
 * rank list, the player's own rank, a score and a pending fight count.
 */
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    /// <summary>
    /// 创建恢复Contest对象信息消息
    /// G2C
    /// </summary>
    [NetMessage((ushort)MessageNumber.G2C_ResotreContest)]
    [MessagePackObject()]
    public struct ResotreContestRspMsg
    {
        [Key(0)]
        public int ErrorCode;

        [Key(1)]
        public Contest Contest;

        [Key(2)]
        public int RemainingReadyTime;

        [Key(3)]
        public int RoundNumber;

        [Key(4)]
        public List<ContestRank> Ranks;

        /// <summary>
        /// MyRank is a separate ContestRank value, not an index into Ranks.
        /// </summary>
        [Key(5)]
        public ContestRank MyRank;

        [Key(6)]
        public int ObsoleteScore;

        [Key(7)]
        public int PendingFightCount;
    }
}
