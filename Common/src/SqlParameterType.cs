/*
 * Whether a SQL parameter holds a single value or an indexer.
 */
namespace Common
{
    public enum SqlParameterType
    {
        Simple,
        Indexer,
    }
}
