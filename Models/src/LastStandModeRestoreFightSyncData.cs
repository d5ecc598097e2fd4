/*
 * Restore-fight sync data typed to the last-stand fight context, adding no members.
 */
using Common;
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public class LastStandModeRestoreFightSyncData : BaseRestoreFightSyncData<LastStandModeFightContext>
    {
    }
}
