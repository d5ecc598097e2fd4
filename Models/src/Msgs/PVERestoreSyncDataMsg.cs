/*
 * Notification wrapping one PVERestoreFightSyncData value, used to restore a PVE fight's synced
 * state.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_PVERestoreSyncData)]
    [MessagePackObject()]
    public struct PVERestoreSyncDataMsg
    {
        [Key(0)]
        public PVERestoreFightSyncData Data;
    }
}
