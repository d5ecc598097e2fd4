/*
 * Kinds of synchronized member: simple value, keyed dictionary, list, indexer, or nested sync
 * object.
 */
namespace Common
{
    public enum SyncMemberType
    {
        Simple,
        IntKeyDictionary,
        LongKeyDictionary,
        StrKeyDictionary,
        List,
        Indexer,
        SyncObject,
    }
}
