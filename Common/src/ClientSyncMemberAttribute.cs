/*
 * Marks a property with a SyncMemberType, Simple by default, and a MaxCount, 0 by default.
 */
namespace Common
{
	[System.AttributeUsage(System.AttributeTargets.Property)]
	public class ClientSyncMemberAttribute : System.Attribute
	{
		public SyncMemberType Type { get; }
		public int MaxCount { get; }
		public ClientSyncMemberAttribute(SyncMemberType type = SyncMemberType.Simple, int maxCount =0)
		{
			Type = type;
			MaxCount = maxCount;
		}
	}
}
