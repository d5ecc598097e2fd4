/*
 * Settings for a last-stand spawner: a band of fighting-player percentages, a ready duration,
 * SpawnSpeed and SpawnTimes.
 */
namespace Models
{
    public class LastStandModeSpawner
    {

        /// <summary>
        /// 战斗中的玩家数
        /// </summary>
        public float FightingPlayersMinPercent { get; set; }

        public float FightingPlayersMaxPercent { get; set; }

        public long ReadyDuration { get; set; }

        public int SpawnSpeed { get; set; }

        public int SpawnTimes { get; set; }

    }
}
