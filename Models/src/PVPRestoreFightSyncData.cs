/*
 * Specializes BaseRestoreFightSyncData with PVPFightContext as a MessagePack class with no members
 * of its own.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
	public class PVPRestoreFightSyncData : BaseRestoreFightSyncData<PVPFightContext>
	{
	}
}
