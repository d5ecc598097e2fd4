/*
 * Integer ids for PVE fight states, numbered 0 through 10 without gaps.
 */
namespace Models
{
    /// <summary>
    /// Values overlap PVPFightStateId: 2 is ChuZhiState here but ReadyBattleState there, so an id
    /// only has meaning together with the game type.
    /// </summary>
    public static class PVEFightStateId
    {
        // 等待客户端上报就绪状态
        public const int WaitClientReportStandbyState = 0;
        // 准备对战状态
        public const int ReadyBattleState = 1;
        // 初始状态
        public const int ChuZhiState = 2;

        // 暂停初始状态
        public const int PauseChuZhiState = 3;
        // 激战状态
        public const int OvertimeState = 4;
        // 限时状态
        public const int XianZhiState = 5;
        //倒计时购买重生
        public const int BuyRebornCountdownState = 6;
        //购买重生
        public const int BuyingRebornState = 7;
        //重生
        public const int RebornState = 8;
        // 对战结束状态
        public const int BattleendState = 9;

        // 对战结算状态
        public const int BattleSettleState = 10;
    }
}
