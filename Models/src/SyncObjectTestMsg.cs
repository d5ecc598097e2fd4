/*
 * MessagePack test messages, each wrapping a sync collection (int-keyed dictionary, string-keyed
 * dictionary or list) of AchievementRecord under key 0.
 */
using MessagePack;
using Common;

namespace Models
{
    [MessagePackObject(false)]
    public class IntKeySyncDictionaryTestMsg
    {
        [Key(0)]
        public IntKeySyncDictionary<AchievementRecord> Materials { get; set; }
    }

    [MessagePackObject(false)]
    public class StrKeySyncDictionaryTestMsg
    {
        [Key(0)]
        public StrKeySyncDictionary<AchievementRecord> Materials { get; set; }
    }

    [MessagePackObject(false)]
    public class SyncListTestMsg
    {
        [Key(0)]
        public SyncList<AchievementRecord> Materials { get; set; }
    }
}
