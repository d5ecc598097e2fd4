/*
 * Sync data for restoring a PVE fight, adding a battle duration limit.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class PVERestoreFightSyncData : BaseRestoreFightSyncData<PVEFightContext>
    {
        [Key(6)]
        public long BattleDurationLimit { get; set; }
    }
}
