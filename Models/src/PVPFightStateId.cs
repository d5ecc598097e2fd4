/*
 * Integer ids for PVP fight states, numbered 0 through 8 without gaps.
 */
namespace Models
{
    /// <summary>
    /// The LastStand states are numbered 7 and 8, after BattleSettleState at 6; treat these ids as
    /// labels rather than as a progression.
    /// </summary>
    public static class PVPFightStateId
    {
        // 等待客户端上报就绪状态
        public const int WaitClientReportStandbyState = 0;
        // 战斗开始提示状态
        public const int HintBeforeBattleState = 1;
        // 准备对战状态
        public const int ReadyBattleState = 2;
        // 宽松对战状态
        public const int RelaxedBattlingState = 3;
        // 激烈对战状态
        public const int SeriousBattlingState = 4;
        // 对战结束状态
        public const int BattleendState = 5;

        // 对战结算状态
        public const int BattleSettleState = 6;

        // 炸死该单位胜利状态倒计时
        public const int LastStandSpawnReadyState = 7;
        // 炸死该单位胜利状态
        public const int LastStandSpawnState = 8;
    }
}
