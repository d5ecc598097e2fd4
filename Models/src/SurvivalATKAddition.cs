/*
 * A band of fighting-player percentages, from min to max, paired with an ATKAddition value.
 */
namespace Models
{
    public class SurvivalATKAddition
    {
        /// <summary>
        /// 战斗中的玩家数
        /// </summary>
        public float FightingPlayersMinPercent { get; set; }

        public float FightingPlayersMaxPercent { get; set; }

        public float ATKAddition { get; set; }
    }
}
