/*
 * Notification wrapping one PVPRestoreFightSyncData value, used to restore a PVP fight's synced
 * state.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_PVPRestoreSyncData)]
    [MessagePackObject()]
    public struct PVPRestoreSyncDataMsg
    {
        [Key(0)]
        public PVPRestoreFightSyncData Data;
    }
}
