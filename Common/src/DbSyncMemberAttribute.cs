/*
 * Marks a property with how it is synchronized: a SyncMemberType that defaults to Simple and a
 * MaxCount that defaults to 0.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DbSyncMemberAttribute : Attribute
    {
        public SyncMemberType Type { get; }
        public int MaxCount { get; }

        public DbSyncMemberAttribute(SyncMemberType type = SyncMemberType.Simple, int maxCount = 0)
        {
            Type = type;
            MaxCount = maxCount;
        }
    }
}
